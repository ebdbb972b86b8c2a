/*
 * Runs the game without a display. It reads an optional screen size and start scene from the
 * arguments, resets Engine with a preferences file, registers the scenes and builds the first one.
 * It then turns each line of standard input into input for Engine and advances frames, until input
 * ends or quit is set. Run dispatches the commands. Hold is the shared touch path for tap and
 * touch. Named and Keyboard find their targets and print a message when there is none. Show prints
 * the active objects, drawn GUI, sounds and music.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the start scene, runs frames of 1/60 s and reads one command a
/// line from standard input (see README).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Any argument that is not --screen=WxH names the start scene, and the last one wins.
		// Substring(9) drops the prefix, so --screen=800x600 gives width 800 and height 600.
		string scene = "splash";
		foreach (var arg in args)
		{
			if (arg.StartsWith("--screen="))
			{
				var size = arg.Substring(9).Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
			else scene = arg;
		}
		// Engine.Reset puts the screen back to 1024 by 768, so the size read above is saved here
		// and restored after it.
		int width = Screen.width, height = Screen.height;
		// Preferences come from the file named by CATS_PREFS, or else from playerprefs.txt in the
		// working directory.
		Engine.Reset(Environment.GetEnvironmentVariable("CATS_PREFS") ?? "playerprefs.txt");
		Screen.width = width;
		Screen.height = height;
		Scenes.Register();
		Engine.Start(scene);
		string line;
		while (!Engine.quit && (line = System.Console.ReadLine()) != null)
			Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Run(string[] w)
	{
		// Blank lines and lines starting with # are skipped without a frame passing.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		switch (w[0])
		{
			case "tap":
				// Takes the first active object of that name that has a GUIElement. It holds one
				// frame at the centre of its screen rectangle, then lifts.
				var element = Engine.Objects.Where(o => o.name == w[1] && o.active).Select(o => o.GetComponent<GUIElement>()).FirstOrDefault(e => e);
				if (!element) { Say("no active element " + w[1]); return; }
				var r = element.GetScreenRect();
				Hold(new Vector2(r.x + r.width / 2, r.y + r.height / 2), 1, new Vector2());
				break;
			case "touch":
				Hold(new Vector2(F(w[1]), F(w[2])), w.Length > 3 ? int.Parse(w[3]) : 1, w.Length > 5 ? new Vector2(F(w[4]), F(w[5])) : new Vector2());
				break;
			case "tilt":
				Engine.acceleration = new Vector3(F(w[1]), F(w[2]), w.Length > 3 ? F(w[3]) : 0);
				break;
			case "key":
				// A single character names a digit key, so key 3 becomes Alpha3. Other names match
				// KeyCode ignoring case. One frame then runs so scripts see the key before Frame
				// clears it.
				Engine.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1].Length == 1 ? "Alpha" + w[1] : w[1], true));
				Engine.Frame();
				break;
			case "type":
				if (Keyboard()) iPhoneKeyboard.current.Finish(string.Join(" ", w.Skip(1)));
				break;
			case "cancel":
				if (Keyboard()) iPhoneKeyboard.current.Cancel();
				break;
			case "wait":
				// A trailing s means seconds: wait 2s gives round(2 / (1/60)) = 120 frames. A
				// plain number is a frame count. The loop stops early once quit is set.
				int frames = w[1].EndsWith("s") ? (int)Math.Round(F(w[1].TrimEnd('s')) / Engine.frameTime) : int.Parse(w[1]);
				for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
				break;
			case "contact":
			case "trigger":
				var a = Named(w[1]); var b = Named(w[2]);
				// The optional NZ defaults to 0, and trigger sends OnTrigger messages instead of
				// OnCollision ones.
				if (a && b) Engine.Hold(a, b, new Vector3(F(w[3]), F(w[4]), w.Length > 5 ? F(w[5]) : 0), w[0] == "trigger");
				break;
			case "move":
				var body = Named(w[1]);
				if (body && body.rigidbody)
				{
					body.rigidbody.velocity = new Vector3(F(w[2]), F(w[3]), 0);
					if (w.Length > 4) body.rigidbody.angularVelocity = new Vector3(0, 0, F(w[4]));
				}
				break;
			case "release":
				a = Named(w[1]); b = Named(w[2]);
				if (a && b) Engine.Release(a, b);
				break;
			case "show":
				Show();
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Say("commands: tap NAME | touch X Y [FRAMES [DX DY]] | tilt X Y [Z] | key NAME | type TEXT | cancel | wait N|Ns | contact A B NX NY | trigger A B NX NY | release A B | move NAME VX VY [SPIN] | show | quit");
				break;
		}
	}

	static void Say(string text) { Engine.output.WriteLine(text); }

	static GameObject Named(string name)
	{
		// Prefers an active object with the name and falls back to an inactive one, so commands
		// still reach hidden objects.
		var go = Engine.Objects.FirstOrDefault(o => o.name == name && o.active) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
		if (!go) Say("no object " + name);
		return go;
	}

	static bool Keyboard()
	{
		var open = iPhoneKeyboard.current != null && iPhoneKeyboard.current.active;
		if (!open) Say("no keyboard is open");
		return open;
	}

	/// <summary>A finger down for some frames, dragged evenly by drag, then lifted in one more frame.</summary>
	static void Hold(Vector2 at, int frames, Vector2 drag)
	{
		var position = at;
		for (int i = 0; i < frames && !Engine.quit; i++)
		{
			// Spreads the drag evenly: with 3 frames and drag (30, 0) the finger is at +0, +15 and
			// +30. With one frame it starts at at + drag.
			var next = at + drag * (frames > 1 ? i / (frames - 1f) : 1);
			var delta = next - position;
			// The first frame is Began. Later frames are Moved when the position changed and
			// Stationary otherwise.
			var phase = i == 0 ? TouchPhase.Began : delta.x != 0 || delta.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
			position = next;
			Engine.touches.Clear();
			Engine.touches.Add(new Touch { fingerId = 1, position = position, deltaPosition = delta, phase = phase });
			Engine.Frame();
		}
		// The lift is its own Ended frame at the last position. The list is emptied afterwards so
		// later frames see no touch.
		Engine.touches.Clear();
		Engine.touches.Add(new Touch { fingerId = 1, position = position, phase = TouchPhase.Ended });
		Engine.Frame();
		Engine.touches.Clear();
	}

	/// <summary>Prints what the screen shows.</summary>
	public static void Show()
	{
		Say("== " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s");
		foreach (var go in Engine.Objects.Where(o => o.active))
		{
			var look = go.GetComponent<Renderer>();
			// The y rotation is printed only when non-zero, and offset and tiling only when they
			// differ from 0 and 1.
			if (look) Say("  " + go.name + " " + (look.material.mainTexture ? look.material.mainTexture.name : "-") + " at " + go.transform.position
				+ (go.transform.rotation.eulerAngles.y != 0 ? " turned " + go.transform.rotation.eulerAngles.y : "")
				+ (look.material.mainTextureScale.x != 1 || look.material.mainTextureScale.y != 1 || look.material.mainTextureOffset.x != 0 || look.material.mainTextureOffset.y != 0
					? " offset " + look.material.mainTextureOffset + " tiling " + look.material.mainTextureScale : ""));
			var camera = go.GetComponent<Camera>();
			if (camera) Say("  " + go.name + " at " + go.transform.position);
			var text = go.GetComponent<GUIText>();
			var picture = go.GetComponent<GUITexture>();
			// An object with a GUIText prints as text even if it also has a GUITexture.
			if (text) Say("  " + go.name + " \"" + text.text + "\"" + (text.font ? " " + text.font.name : "") + " at " + text.GetScreenRect());
			else if (picture) Say("  " + go.name + " " + (picture.texture ? picture.texture.name : "-") + " a=" + picture.color.a.ToString("0.##")
				+ " at " + picture.GetScreenRect() + " z=" + go.transform.position.z.ToString("0.##"));
		}
		foreach (var draw in GUI.drawn) Say("  draw " + draw);
		// Clearing after printing means each show lists only the sounds since the previous one.
		if (Engine.sounds.Count > 0) Say("  sounds: " + string.Join(", ", Engine.sounds));
		Engine.sounds.Clear();
		var music = Engine.Objects.Select(o => o.GetComponent<MusicClass>()).FirstOrDefault(m => m);
		if (music)
		{
			var audio = music.audio;
			Say("  music: " + (audio.clip ? audio.clip.name : "-") + (audio.isPlaying ? " playing" : audio.isPaused ? " paused" : " stopped")
				+ (audio.loop ? " looping" : " once") + " volume " + audio.volume.ToString("0.##"));
		}
	}
}
