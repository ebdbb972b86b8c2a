/*
 * Serializable data for one hint: a texture, caption and body text.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class HintClass
{
    public Texture hintTexture;
    public string hintText;
    public string hintCaption;
}
