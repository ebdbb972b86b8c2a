using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a new world and a fresh preferences file.</summary>
public abstract class World
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Path.GetRandomFileName());

	protected World()
	{
		Engine.output = TextWriter.Null;
		Engine.Reset(prefs);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}
}
