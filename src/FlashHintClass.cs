/*
 * Pulses the GUI textures of this object's children in one short burst, only while level 0 is
 * loaded. Each texture's size swings between 80% and 100% of its starting inset, and its alpha
 * between 0.25 and 0.5. Start snapshots the insets and Update scales from them.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class FlashHintClass : MonoBehaviour
{
    private float _time;
    private Rect[] _insets;

    public virtual void Start()
    {
        var insets = new UnityScript.Lang.Array();
        foreach (Transform child in transform)
        {
            var texture = (GUITexture)child.GetComponent(typeof(GUITexture));
            if (texture)
                insets.Add(texture.pixelInset);
        }
        _insets = (Rect[])insets.ToBuiltin(typeof(Rect));
    } 

    public virtual void Update()
    {
        // A negative _time marks the burst as finished, after which nothing runs again.
        if ((_time < 0) || (AllLevelsClass.GetLevelNumber() != 0))
            return;
        _time += Time.deltaTime * 3;
        // _time grows three units per second, so it passes 5 after about 1.67 s, giving five full
        // cosine cycles before it is set to -1.
        if (!(_time <= 5.0f))
            _time = -1.0f;
        var pulse = (Mathf.Cos(2 * Mathf.PI * _time) + 1.0f) * 0.5f;
        int index = 0;
        foreach (Transform child in transform)
        {
            var texture = (GUITexture)child.GetComponent(typeof(GUITexture));
            if (texture)
            {
                var scale = pulse * 0.2f + 0.8f;
                texture.pixelInset = new Rect(_insets[index].x*scale, _insets[index].y*scale, _insets[index].width*scale, _insets[index].height*scale);
                Color color = texture.color;
                color.a = pulse * 0.25f + 0.25f;
                texture.color = color;
                // Advance only for children with a texture, matching how Start filled _insets.
                index++;
            }
        }
    }
}
