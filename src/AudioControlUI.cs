/*
 * Plays, stops and mutes sounds by a string type. The types array is a parallel lookup table:
 * types[i] names the AudioSource at source[i], and each lookup acts on the first match only. Music
 * and effects are split by position, with the first two sources treated as music and every later
 * source as an effect.
 */
using UnityEngine;

public class AudioControlUI: MonoBehaviour 
{
	public const string BMG1 = "BMG1";//背景音乐1
	
	public const string BMG2 = "BMG2";//背景音乐2
	
	public const string Eff1 = "Eff1";//按钮音效
	
	public const string Eff2 = "Eff2";//切换音效一样长短
	
	public const string Eff3 = "Eff3";//介绍音效
	
	public const string Eff4 = "Eff4";//游戏界面点击音效
	
	public const string Eff5 = "Eff5";//游戏界面切换音效
	
	public const string Eff6 = "Eff6";
	public AudioSource[] source;//播放路径
	public AudioClip[] clips;//音源
	public string[] types;//类型
	
	// Use this for initialization
	void Start () 
	{

	}
	void Update () 
	{
	}
	private void Stop(string type)
	{
		for(int i=0;i<source.Length;i++)
		{
			// Only the first source whose type matches is handled; the return ends the search
			// whether or not that source was playing.
			if(type.Equals(types[i])){
				if(source[i].isPlaying)
				{	
					source[i].Stop();
				}
				return;
			}
		}
	}
	public void StopAll()
	{
		for(int i=0;i<source.Length;i++)
		{
			source[i].Stop();
		}
	}
	public void Init(string type)
	{
		//音乐为true,音效为true
		if(CoverEvent.isPlayMusic)
		{
			// A true play flag means sound on, so the value passed as isMute is its inverse:
			// isPlayMusic true unmutes the music.
			SetMusic(false);
		}
		else
		{
			SetMusic(true);
		}
		if(CoverEvent.isPlaySound)
		{
			SetSound(false);
		}
		else
		{
			SetSound(true);
		}
	}
	public void SetMusic(bool isMute)
	{
		// Indices 0 and 1 are the music sources; SetSound starts at 2, so the two loops together
		// cover each source once.
		for(int i=0;i<2;i++)
		{
			source[i].mute=isMute;
		}
	}
	public void SetSound(bool isMute)
	{
		for(int i=2;i<source.Length;i++)
		{
			source[i].mute=isMute;
		}
	}
	/*
	 * 检测检测音源与检测类型
	 * */
	public AudioSource GetSource(string type)
	{
		for(int i=0;i<source.Length;i++)
		{
			if(type.Equals(types[i]))
			{
				return source[i];
			}
		}
		// Callers get null when no entry of types equals the given type.
		return null;
	}
	/// <summary>
	/// Returns fixed indices without reading clips or types: 2 for Eff1, 3 for Eff2 and -1 for any
	/// other type.
	/// </summary>
	public int GetAudioClip(string type)
	{
		if(type.Equals(Eff1))
		{
			return 2;
		}
		if(type.Equals(Eff2))
		{
			return 3;
		}
		return -1;
	}

	public void Play(string type)
	{
		for(int i=0;i<source.Length;i++)
		{
			if(type.Equals(types[i]))
			{
				// A source already playing is not restarted, so repeated calls let the current
				// clip run on.
				if(!source[i].isPlaying)
				{
					source[i].Play();
				}
				return;
			}
		}
	}
}
