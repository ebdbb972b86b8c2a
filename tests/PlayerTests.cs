/*
 * Checks that Player saves level progress to preferences and reads it back at the next launch.
 * Each test first adds a Player to a kept object and runs a frame, then calls the static
 * completion and reset methods and reads the stored keys. The last test copies the preferences
 * file, resets, and restarts the engine on the copy as a new launch.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : World
{
	public PlayerTests()
	{
		// One frame lets the new Player run its start-up before the static calls.
		new GameObject("kept").AddComponent<Player>();
		Frames(1);
	}

	static int Points(int level) { return PlayerPrefs.GetInt("player_points_time_" + level.ToString("00")); }

	[Fact]
	public void CompleteLevelKeepsTheBestAndNeverLowers()
	{
		// Completing level 3 unlocks level 4 and stores its points.
		Player.CompleteLevel(3, 500, false);
		Assert.Equal(4, Player.GetMaxLevel());
		Assert.Equal(500, Points(3));
		Assert.False(Player.GetAllSausages(3));

		// A lower score and an earlier level do not lower the saved values, but the sausage flag
		// is still set, and a later false does not clear it.
		Player.CompleteLevel(3, 200, true);
		Player.CompleteLevel(1, 300, false);
		Assert.Equal(4, Player.GetMaxLevel());
		Assert.Equal(500, Points(3));
		Assert.True(Player.GetAllSausages(3));

		Player.CompleteLevel(3, 600, false);
		Assert.Equal(600, Points(3));
		Assert.True(Player.GetAllSausages(3));
	}

	[Fact]
	public void CompleteLevelIgnoresLevelsOutOfRangeAndNegativePoints()
	{
		Player.CompleteLevel(CONST.LEVEL_COUNT, 100, true);
		Player.CompleteLevel(-1, 100, true);
		Player.CompleteLevel(2, -5, true);
		Assert.Equal(0, Player.GetMaxLevel());
		Assert.False(Player.GetAllSausages(2));
		Assert.False(Player.GetAllSausages(CONST.LEVEL_COUNT));
		// A bad level or negative points writes nothing, so the key is still missing.
		Assert.Equal(-1, PlayerPrefs.GetInt("player_max_level", -1));
	}

	[Fact]
	public void ResetProgressClearsMaxLevelAndPointsAndKeepsMedals()
	{
		Player.CompleteLevel(5, 400, true);
		Player.ResetProgress();
		Assert.Equal(0, Player.GetMaxLevel());
		Assert.Equal(0, Points(5));
		Assert.Equal(0, PlayerPrefs.GetInt("player_max_level", -1));
		Assert.True(Player.GetAllSausages(5));
	}

	[Fact]
	public void ProgressSavedByOnePlayerIsLoadedByTheNext()
	{
		Player.CompleteLevel(6, 450, true);
		// The copy keeps the saved progress after ResetProgress clears the original.
		System.IO.File.Copy(prefs, prefs + ".saved");
		Player.ResetProgress();

		Engine.Reset(prefs + ".saved");
		new GameObject("next launch").AddComponent<Player>();
		Frames(1);
		Assert.Equal(7, Player.GetMaxLevel());
		Assert.True(Player.GetAllSausages(6));
		Assert.Contains("CONSOLE(0000.00): > Loaded max level = 7", Engine.lines);
		Assert.Equal(0, Engine.errors);
	}
}
