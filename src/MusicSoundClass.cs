/*
 * Caches the music and sound volumes, reading them lazily from PlayerPrefs with a default of 1.0
 * and writing them back on every set. Setting either value pushes the music volume to MusicClass.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class MusicSoundClass
{
    public MusicSoundClass()
    {
    }
    //------------------------------------------------

    private static String MUSIC_KEY = "music_value";
    private static String SOUND_KEY = "sound_value";
    private static float _musicValue = -1;
    private static float _soundValue = -1;

    public static float GetMusic()
    {
        // -1 marks the value as not yet loaded; comparing with -0.5 avoids testing a float for
        // exact equality.
        if (!(_musicValue >= -0.5f))
            _musicValue = PlayerPrefs.GetFloat(MUSIC_KEY, 1.0f);
        return _musicValue;
    }

    public static void SetMusic(float value)
    {
        _musicValue = value;
        PlayerPrefs.SetFloat(MUSIC_KEY, _musicValue);
        Update();
    }

    public static float GetSound()
    {
        if (!(_soundValue >= -0.5f))
            _soundValue = PlayerPrefs.GetFloat(SOUND_KEY, 1.0f);
        return _soundValue;
    }

    public static void SetSound(float value)
    {
        _soundValue = value;
        PlayerPrefs.SetFloat(SOUND_KEY, _soundValue);
        Update();
    }

    private static void Update()
    {
        MusicClass.SetVolume(_musicValue);
    }
}
