/*
 * Draws a texture in immediate-mode GUI at the screen point given by this object's viewport x and
 * y, rotated by angle about its own centre; size is in pixels.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
[ExecuteInEditMode()]
public class RotatableGuiItem : MonoBehaviour
{
    public Texture2D texture;
    public float angle;
    public Vector2 size;
    private Vector2 pos;
    private Rect rect;
    private Vector2 pivot;

    public RotatableGuiItem()
    {
        size = new Vector2(128.0f, 128.0f);
        pos = new Vector2(0.0f, 0.0f);
    }

    public virtual void Start()
    {
        UpdateSettings();
    }

    public virtual void UpdateSettings()
    {
        // GUI y runs downward, so viewport y is flipped before converting to pixels.
        pos = new Vector2(transform.position.x * Screen.width, (1.0f - transform.position.y) * Screen.height);
        rect = new Rect(pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
        pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
    }

    public virtual void OnGUI()
    {
        if (Application.isEditor)
            UpdateSettings();
        GUI.depth = -1;
        var matrix = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, pivot);
        GUI.DrawTexture(rect, texture);
        // Restoring the saved matrix keeps the rotation from affecting other GUI drawn later.
        GUI.matrix = matrix;
    }
}
