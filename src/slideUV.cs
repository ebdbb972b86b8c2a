/*
 * Steps the material's horizontal texture offset through 0, -1/3 and -2/3, changing once every 0.3
 * seconds.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class slideUV : MonoBehaviour
{
    public float value;
    private float _speed;
    private float _time;
    private int _phase;

    public slideUV()
    {
        value = 1;
        _speed = 0.3f;
    }

    public virtual void Start()
    {
        _time = _speed;
    }

    public virtual void Update()
    {
        _time -= Time.deltaTime;
        // The first step happens on the first frame; adding _speed back keeps later steps 0.3 s
        // apart.
        if (!(_time >= _speed))
        {
            _time += _speed;
            if (++_phase > 2)
                _phase = 0;
            var offset = renderer.material.mainTextureOffset;
            offset.x = -_phase / 3.0f;
            renderer.material.mainTextureOffset = offset;
        }
    }
}
