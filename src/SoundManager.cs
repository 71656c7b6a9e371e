/*
 * Plays background music, one-shot and looping sound effects, and vibration, and each can be
 * switched off. The switches are kept in PlayerPrefs and read again in Awake. Effects are found
 * through a map from the Sounds enum to clips, built from the inspector clip list by matching clip
 * names. Music is loaded from Resources each time a track is requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public GUIStyle Back;
	
    public AudioSource BGMPlayer;
    public AudioClip BGMClip;
    public AudioSource SEPlayer;
    public AudioSource LoopSEPlayer;
    public AudioClip[] SEList;
	/// <summary>
	/// Built in Awake. Each clip is keyed by the Sounds member whose name equals the clip's name.
	/// </summary>
	public Dictionary<Sounds,AudioClip> mSEList;
	
	
    public bool IsSEEnabled = true;
    public bool IsBGMEnabled = true;
    public bool IsVibrateEnabled = true;
	
    public Musics LastMusic;
	
	public float mVibeTime;

    public void Save()
    { 
        PlayerPrefs.SetInt("IsSEEnabled", IsSEEnabled ? 1 : 0);
        PlayerPrefs.SetInt("IsBGMEnabled",IsBGMEnabled? 1 : 0);
        PlayerPrefs.SetInt("IsVibrateEnabled", IsVibrateEnabled? 1 : 0);        
    }

    public void Load()
    {
        IsSEEnabled = PlayerPrefs.GetInt("IsSEEnabled",1) ==1;
        IsBGMEnabled= PlayerPrefs.GetInt("IsBGMEnabled",1)==1;
        IsVibrateEnabled = PlayerPrefs.GetInt("IsVibrateEnabled", 1)==1;
    }

    void Awake()
    {		
		this.Load();
		
		mSEList = new Dictionary<Sounds,AudioClip>();
		foreach( AudioClip clip in SEList)
		{
			try
			{	
				// A clip whose name matches no Sounds member, or whose member is already in the
				// map, throws here. It is logged by name and left out.
				mSEList.Add((Sounds)Enum.Parse(typeof(Sounds),clip.name),clip);
			}catch{
				Debug.LogError(clip.name);
			}
		}
    }
	
	void Start()
	{
		SEPlayer.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
	}

    public void Vibrate()
	{
		// Calls within 0.3 seconds of the last vibration are dropped. For example, with calls at
		// 1.0 s and 1.2 s only the first one vibrates.
		if(IsVibrateEnabled && Time.time - mVibeTime > 0.3f )
		{
			Handheld.Vibrate();
			mVibeTime = Time.time;
		}		
	}
	public void PlayBGM(Musics clipIndex,bool loop)
	{
		this.BGMPlayer.loop=loop;
		this.PlayBGM(clipIndex);
	}
    public void PlayBGM(Musics clipIndex)
    {
		
		// Stored before the enabled check, so LastMusic names the requested track even while music
		// is off.
		this.LastMusic = clipIndex;
        if( !this.IsBGMEnabled )
        {
            return;
        }
        else
        {
            BGMPlayer.Stop();
        }
		
		// Releases the previous track before loading the next one from GameMusics/2D, using the
		// enum member's name as the file name.
		if(BGMClip !=null)
			Resources.UnloadAsset(BGMClip);
		BGMClip = (AudioClip)Resources.Load("GameMusics/2D/"+clipIndex.ToString());
		
        BGMPlayer.clip = BGMClip;
        BGMPlayer.Play();
    }

    public void StopBGM()
    {
        BGMPlayer.Stop();
    }
	
    public void PlaySE(String sound)
    {
		// Null, empty or unknown names are ignored without any message.
		if(!string.IsNullOrEmpty(sound))
		{
			try{
				Sounds se = (Sounds)Enum.Parse(typeof(Sounds),sound);
				
				this.PlaySE(se);
			}catch{}		
		}	
    }
	
    public void PlaySE(Sounds index)
    {
        if(!this.IsSEEnabled || index ==Sounds.None)
		{
            return;
        }
		// Pitch is set back to 1 because the pitch overload leaves its own value on this shared
		// player.
		SEPlayer.pitch = 1;
        SEPlayer.PlayOneShot(this.mSEList[index]);
    }	
	
    public void PlaySE(Sounds index,float Pitch)
    {
        if(!this.IsSEEnabled)
		{
            return;
        }
        SEPlayer.pitch = Pitch;
        SEPlayer.PlayOneShot(this.mSEList[index]);
    }	
	
    public void PlayLoopSE(Sounds index,int amount)
    {
		// Loops for the clip length times amount. For example, a 0.5 s clip with amount 3 stops
		// after 1.5 s.
		PlayLoopSE(index,mSEList[index].length * amount);
    }	
	
    public void PlayLoopSE(Sounds index)
    {
        // A time of -1 starts no stop timer, so the effect loops until StopLoopSE is called.
        PlayLoopSE(index,-1f);
    }
    public void PlayLoopSE(Sounds index,float time)
    {
        if(!this.IsSEEnabled)
		{
            return;
        }
        LoopSEPlayer.pitch = 1;		
		LoopSEPlayer.loop = true;		
		LoopSEPlayer.clip = this.mSEList[index];
		if(loopTimer != null)
			StopCoroutine(loopTimer);
		LoopSEPlayer.Play();
		// Any time above -1 starts a coroutine that stops the loop player after that many seconds,
		// unless a later loop cancels it first.
		if(time>-1)
			loopTimer = StartCoroutine( StopLoopSE(time));
		
		
    }
	
	Coroutine loopTimer;
	IEnumerator StopLoopSE(float time)
	{
		yield return new WaitForSeconds(time);
		LoopSEPlayer.Stop();	
	}
	
    public void StopLoopSE()
    {
		LoopSEPlayer.Stop();			
    }
}
