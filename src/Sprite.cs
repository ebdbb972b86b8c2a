/*
 * Each frame, places this object at the viewport position of parentTransform relative to the main
 * camera, so GUI elements can follow a world object.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class Sprite : MonoBehaviour
{
    public Transform parentTransform;
    private float width;
    private float height;
    //------------------------------------------

    public virtual void Start()
    {
        width = Camera.main.orthographicSize * Camera.main.aspect * 2;
        height = Camera.main.orthographicSize * 2;
    }

    public virtual void LateUpdate()
    {
        if (!parentTransform)
            return;

        var offset = parentTransform.position - Camera.main.transform.position;
        // An offset of half the view width lands at 1, the right screen edge.
        offset.x = offset.x / width + 0.5f;
        offset.y = offset.y / height + 0.5f;
        offset.z = 0;

        transform.position = offset;
    }
}
