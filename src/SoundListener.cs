using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound, kept across scenes: the background music (one clip per BGMLIST_, imported from
/// Resources/Sound/BGM) on its own looping source, and one-shot 2D sounds on the same source.
/// </summary>
public class SoundListener : MonoSingleton<SoundListener>
{
	private Dictionary<BGMLIST_, AudioClip> m_BGMList = new Dictionary<BGMLIST_, AudioClip>();

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
		gameObject.AddComponent<AudioSource>().loop = true;
	}

	public void ImportBGM()
	{
		foreach (BGMLIST_ eBGM in System.Enum.GetValues(typeof(BGMLIST_)))
			m_BGMList[eBGM] = Resources.Load("Sound/BGM/" + eBGM, typeof(AudioClip)) as AudioClip;
	}

	public void ChangeBGM(BGMLIST_ eBGM)
	{
		PlayBGM(m_BGMList[eBGM]);
	}

	/// <summary>Plays the clip as the music; null stops the music.</summary>
	public void PlayBGM(AudioClip clip)
	{
		audio.Stop();
		audio.clip = clip;
		if (clip != null)
			audio.Play();
		CLogger.Log("SoundListener::PlayBGM - " + (clip != null ? clip.name : "stop"));
	}

	public static void Play2D(AudioClip clip)
	{
		instance.audio.PlayOneShot(clip);
	}
}
