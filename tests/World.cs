using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a new world and a fresh preferences file; the scenes are the example's.</summary>
public abstract class World
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Path.GetRandomFileName());

	protected World()
	{
		Engine.output = TextWriter.Null;
		Engine.Reset(prefs);
		Scenes.Register();
		MusicSoundClass.SetMusic(1);
		MusicSoundClass.SetSound(1);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>Typed commands, as the example reads them.</summary>
	protected static void Play(params string[] commands)
	{
		foreach (var command in commands) Program.Run(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>From the splash to the menu, with the approval screen already seen.</summary>
	protected static void ToMenu()
	{
		PlayerPrefs.SetString("of_approval_screen", "yes");
		Engine.Start("splash");
		Play("wait 0.2s");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	protected static GameObject Named(string name)
	{
		return Engine.Objects.FirstOrDefault(o => o.name == name && o.active) ?? Engine.Objects.First(o => o.name == name);
	}

	protected static T Get<T>(string name) where T : Component { return Named(name).GetComponent<T>(); }

	protected static bool Shown(string name) { return Engine.Objects.Any(o => o.name == name && o.active); }

	protected static AudioSource Music() { return Engine.Objects.Select(o => o.GetComponent<MusicClass>()).First(m => m).audio; }

	/// <summary>Sounds started since the last call.</summary>
	protected static string[] Sounds()
	{
		var sounds = Engine.sounds.ToArray();
		Engine.sounds.Clear();
		return sounds;
	}
}
