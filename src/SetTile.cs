/*
 * At start, sets the material's horizontal texture tiling to value and leaves vertical tiling
 * unchanged.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class SetTile : MonoBehaviour
{
    public float value;

    public SetTile()
    {
        value = 1;
    }

    public virtual void Start()
    {
        var scale = renderer.material.mainTextureScale;
        scale.x = value;
        renderer.material.mainTextureScale = scale;
    }
}
