/*
 * Builds one AudioSource per clip in MusicList on Start, keyed by the clip's name, so other code
 * can control each sound by that name. Every public method that takes a key does nothing when no
 * player matches it. Play keeps fewer than three sources sounding at once. Both Play overloads
 * start a sound only while the profile's isPlaySound flag is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioControl : MonoBehaviour {

    public bool AutoPlay;
    /// <summary>
    /// Must be filled before Start runs; clips added later get no player.
    /// </summary>
    public List<AudioClip> MusicList = new List<AudioClip>();
    /// <summary>
    /// Keyed by AudioClip.name, so two clips with the same name make Add throw in Start.
    /// </summary>
    Dictionary<string, AudioSource> Players = new Dictionary<string, AudioSource>();
    // Use this for initialization
    void Start () {
        foreach (AudioClip AC in MusicList)
        {
            AudioSource Player = gameObject.AddComponent<AudioSource>();
            Player.playOnAwake = false;
            Player.clip = AC;

            Players.Add(AC.name, Player);
        }
        
        if (AutoPlay)
        {
            if (MusicList.Count > 0)
            {
                // Starts only one player, the first the dictionary enumerates, then breaks out.
                foreach (KeyValuePair<string, AudioSource> kv in Players)
                {
                    kv.Value.Play();
                    break;
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetVolume(string key, float vol)
    {
        if (!string.IsNullOrEmpty(key))
        {
            if (Players.ContainsKey(key))
            {
                // Clamps to the range 0 to 1: 1.5 becomes 1.0 and -0.2 becomes 0.
                Players[key].volume = vol>1.0f?1.0f:vol<0f?0f:vol;
            }
        }
    }
    public bool Check(string key)
    {
        return Players.ContainsKey(key);
    }
    public void Play(string key)
    {
        if(!string.IsNullOrEmpty(key))
        {
            if (Players.ContainsKey(key))
            {

                // Counts the sources already playing and drops the request once the count reaches
                // 3; with two playing, the new sound still starts.
                int playingCount = 0;
                foreach(AudioSource asp in Players.Values)
                {
                    if(asp.isPlaying)
                    {
                        ++playingCount;

                        if(playingCount>=3)
                        {
                            return;
                        }
                    }
                }

                if(StaticInfo.Profile.isPlaySound)
                    Players[key].Play();
            }
            
        }
    }

    public void PlayMusic(string key)
    {

    }

    public void SetLoop(string key, bool loop)
    {
        if (!string.IsNullOrEmpty(key))
        {
            if (Players.ContainsKey(key))
            {
                Players[key].loop = loop;
            }
        }
    }

    public void Play(string key, UInt64 t)
    {
        if (!string.IsNullOrEmpty(key))
        {
            if (Players.ContainsKey(key))
            {
                // The second argument is passed to AudioSource.Play as its delay.
                if(StaticInfo.Profile.isPlaySound)
                    Players[key].Play(t);
            }
        }
    }

    public bool IsPlaying(string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            if (Players.ContainsKey(key))
            {
                return Players[key].isPlaying;
            }
        }
        // Null, empty or unknown keys report not playing.
        return false;
    }

    public void AudioStop(string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            if (Players.ContainsKey(key))
            {
                Players[key].Stop();
            }
        }
    }
}
