/*
 * An on-screen log and frame-rate readout drawn with immediate-mode GUI, with all of its state
 * static so every caller and instance shares one log. AddMessage stamps each message with fixed
 * time, appends it, echoes it to the Unity log and scrolls the view to the newest lines. OnGUI
 * draws a toggle showing the FPS and, while open, up to STRING_COUNT rows starting at startNumber.
 * Update samples frames and refreshes FPS once per window.
 */
using System;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class Console : MonoBehaviour
{
	private static int STRING_COUNT = 21;

	private static int STRING_WIDTH = 430;

	private static int STRING_HEIGHT = 13;

	private static UnityScript.Lang.Array consoleContent = new UnityScript.Lang.Array();

	private static bool openConsoleFlag;

	private static int startNumber;

	public float updateInterval;

	private static float accum;

	private static int frames;

	private static float timeleft;

	private static float FPS;

	public Console()
	{
		updateInterval = 0.5f;
	}

	public static void OpenConsole()
	{
		openConsoleFlag = true;
	}

	public static void CloseConsole()
	{
		openConsoleFlag = false;
	}

	public static void AddMessage(string msg)
	{
		string stamp = Time.fixedTime.ToString("0000.00");
		consoleContent.Add(stamp + " > " + msg);
		print("CONSOLE(" + stamp + "): > " + msg);
		// Pins the view to the newest rows: with 30 messages the start is 9, so entries 9 to 29
		// fill the 21 rows; below 21 messages it stays 0.
		startNumber = Mathf.Max(0, consoleContent.length - STRING_COUNT);
	}

	public virtual void OnGUI()
	{
		// The toggle both shows and writes the shared flag, so the checkbox, OpenConsole and
		// CloseConsole all drive the same state.
		openConsoleFlag = GUI.Toggle(new Rect(10f, 3f, 150f, 20f), openConsoleFlag, " CONSOLE (FPS: " + FPS.ToString("##0.00") + ")");
		if (openConsoleFlag)
		{
			GUI.contentColor = new Color(0f, 1f, 0f, 0.5f);
			for (int i = 0; i < STRING_COUNT; i++)
			{
				// Near the end of the log fewer than 21 entries remain, and the rows past the last
				// entry are left empty.
				if (i + startNumber >= consoleContent.length)
				{
					continue;
				}
				string text = (string)consoleContent[i + startNumber];
				GUI.Label(new Rect(30f, STRING_HEIGHT * i + 22, STRING_WIDTH, 20f), text);
			}
			if (consoleContent.length > STRING_COUNT)
			{
				// The scrollbar's value is the first shown row, with a visible size of
				// STRING_COUNT over the range 0 to length, so dragging changes startNumber until
				// the next AddMessage resets it.
				startNumber = (int)GUI.VerticalScrollbar(new Rect(10f, 25f, 20f, STRING_COUNT * STRING_HEIGHT), startNumber, STRING_COUNT, 0f, consoleContent.length);
			}
		}
	}

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	/// <summary>
	/// FPS is the mean of per-frame timeScale / deltaTime over about 0.5 s of game time. A frame
	/// with zero deltaTime adds 0, so while paused at timeScale 0 the last figure stays, and the
	/// window that spans the pause reads lower.
	/// </summary>
	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.deltaTime > 0f ? Time.timeScale / Time.deltaTime : 0f;
		frames++;
		if (!(timeleft > 0f))
		{
			FPS = accum / frames;
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
}
