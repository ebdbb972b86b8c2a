/*
 * Draws a 16-pixel marker at every current touch, flipping y because touch positions count from
 * the bottom of the screen while GUI rectangles count from the top.
 */
using System;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class TestTouches : MonoBehaviour
{
	public Texture touchTexture;

	public virtual void OnGUI()
	{
		int count = iPhoneInput.touchCount;
		for (int i = 0; i < count; i++)
		{
			iPhoneTouch touch = iPhoneInput.GetTouch(i);
			Vector2 position = touch.position;
			GUI.DrawTexture(new Rect(position.x - 7f, Screen.height - (position.y + 8f), 16, 16), touchTexture);
		}
	}
}
