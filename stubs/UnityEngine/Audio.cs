// Stand-in for UnityEngine.AudioSource, AudioClip, AudioListener, AudioSettings and their enums (Unity engine): silent holders; what plays is recorded in AudioSource.Played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public enum AudioVelocityUpdateMode
    {
        Auto, Fixed, Dynamic
    }

    public class AudioSource : Behaviour
    {
        public static List<string> Played = new List<string>();

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public AudioVelocityUpdateMode velocityUpdateMode;

        [field: NonSerialized]
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing is heard: only the clip's name is recorded, and isPlaying stays true until Stop,
        /// whereas Unity clears it once a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            if (this.CanPlay(this.clip))
            {
                this.isPlaying = true;
                Played.Add(this.clip.name);
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (this.CanPlay(clip))
            {
                Played.Add(clip.name);
            }
        }

        public void Stop() { this.isPlaying = false; }

        bool CanPlay(AudioClip clip)
        {
            if (!this.enabled || !this.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return false;
            }
            return clip != null;
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>
        /// Always gives silence (all zeros).
        /// </summary>
        public static void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
    }

    public enum AudioSpeakerMode
    {
        Mono, Stereo
    }

    public static class AudioSettings
    {
        public static AudioSpeakerMode speakerMode = AudioSpeakerMode.Stereo;
        public static int outputSampleRate = 44100;
    }
}
