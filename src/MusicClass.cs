/*
 * A single music player reached through static methods: Awake stores the AudioSource and the
 * instance, sets the volume from the saved music setting and starts the menu music. Each static
 * call returns without effect until an instance has woken, so callers need no checks.
 */
using System;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class MusicClass : MonoBehaviour
{
	public AudioClip menuClip;

	public AudioClip gameClip;

	public AudioClip completeClip;

	private static AudioSource _audio;

	private static MusicClass _musicClass;

	public virtual void Awake()
	{
		_audio = GetComponent<AudioSource>();
		_musicClass = this;
		_audio.volume = MusicSoundClass.GetMusic();
		PlayMenuMusic();
	}

	public static void SetVolume(float value)
	{
		if (!_musicClass)
		{
			return;
		}
		_audio.volume = value;
	}

	public static void PlayMenuMusic()
	{
		if (!_musicClass)
		{
			return;
		}
		_audio.clip = _musicClass.menuClip;
		_audio.loop = true;
		_audio.Play();
	}

	public static void PlayGameMusic()
	{
		if (!_musicClass)
		{
			return;
		}
		_audio.clip = _musicClass.gameClip;
		_audio.loop = true;
		_audio.Play();
	}

	public static void PlayCompleteMusic()
	{
		if (!_musicClass)
		{
			return;
		}
		// Only the completion clip plays once, while the menu and game clips loop.
		_audio.clip = _musicClass.completeClip;
		_audio.loop = false;
		_audio.Play();
	}
}
