/*
 * Shows a first texture and counts down, then swaps to a second texture and plays a medal or
 * sausage clip at the saved sound volume. A _changeTime of -1 means idle.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class SausageAnimClass : MonoBehaviour
{
    private static float SPEED = 2.6f;
    public float _changeTime;
    public Texture firstTexture;
    public Texture secondTexture;
    public AudioClip sausageClip;
    public AudioClip medalClip;
    private bool _isMedal;

    public SausageAnimClass()
    {
        _changeTime = -1.0f;
    }

    public virtual void StartAnim(float changeTime, bool isMedal)
    {
        guiTexture.texture = firstTexture;
        _changeTime = changeTime;
        _isMedal = isMedal;
    }

    public virtual void NoAnim()
    {
        _changeTime = -1.0f;
    }

    public virtual void Update()
    {
        if (!(_changeTime <= 0))
        {
            // The step is fixed per frame, not per second: about 0.0867, so a change time of 1
            // swaps on the twelfth frame.
            _changeTime -= 0.0333333351f * SPEED;
            if (!(_changeTime > 0))
            {
                _changeTime = -1.0f;
                guiTexture.texture = secondTexture;
                audio.volume = MusicSoundClass.GetSound();
                if (_isMedal)
                    audio.clip = medalClip;
                else
                    audio.clip = sausageClip;
                audio.Play();
            }
        }
    }
}
