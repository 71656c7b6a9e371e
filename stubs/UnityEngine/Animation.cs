// Stand-in for UnityEngine.Animator and Animation (Unity engine): record what was played; no clips run.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [field: NonSerialized]
        public string PlayedState { get; private set; }

        public void Play(string stateName) { this.PlayedState = stateName; }
    }

    public class Animation : Behaviour
    {
        [field: NonSerialized]
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            this.isPlaying = true;
            return true;
        }
    }
}
