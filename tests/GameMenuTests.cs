/*
 * Drives the game through its menus and levels with typed commands, as a player would, and checks
 * the hint, pause, complete and won panels and the progress they save. ToLevel and Finish are the
 * shared steps: the first walks from the splash to a chosen level, and the second lands the cats,
 * collects sausages and crosses the finish line. The checks then read on-screen names, preferences
 * and the sound log. Each test starts from the new world and empty preferences file that the base
 * class builds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameMenuTests : World
{
	/// <summary>From the splash through the menu into a level, as a player would.</summary>
	static void ToLevel(int level)
	{
		// A saved max level of 1 makes the first two level buttons selectable; without it, tapping
		// level_2 would start nothing.
		PlayerPrefs.SetInt("player_max_level", 1);
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		ToMenu();
		// Levels are counted from zero but buttons from one, so level 0 opens button level_1.
		Play("tap start_game", "tap level_" + (level + 1), "wait 0.05s");
	}

	/// <summary>
	/// Lands all three cats, lets the little cat pick up each named sausage, then takes every cat
	/// over the finish and waits for the panel to appear.
	/// </summary>
	static void Finish(params string[] sausages)
	{
		Play("contact little ground 0 1", "contact middle ground 0 1", "contact big ground 0 1");
		foreach (var sausage in sausages) Play("trigger little " + sausage + " 1 0");
		Play("trigger little finish 0 1", "trigger middle finish 0 1", "trigger big finish 0 1", "wait 3");
	}

	[Fact]
	public void PauseResumeRestartHintsAndMainMenu()
	{
		ToLevel(0);
		// The hint is not up straight after the level loads; it only shows after the extra 0.1s.
		Assert.False(Shown("hint_text"));
		Play("wait 0.1s");
		Assert.Equal("Tap twice to jump", Get<GUIText>("hint_text").text);
		Assert.Equal("(x:-100, y:-22.5, width:200, height:45)", Get<GUITexture>("hint_icon").pixelInset.ToString());
		Assert.True(Shown("next_hint"));
		Assert.False(Shown("prev_hint"));
		// While the hint is shown the game is frozen. Closing it sets timeScale back to 1.
		Assert.Equal(0, Time.timeScale);
		Sounds();
		Play("tap next_hint");
		Assert.Equal("CATS", Get<GUIText>("hint_caption").text);
		Assert.Equal("(x:-45, y:-45, width:90, height:90)", Get<GUITexture>("hint_icon").pixelInset.ToString());
		Assert.False(Shown("next_hint"));
		Play("tap prev_hint", "tap close_hint");
		Assert.Equal(1, Time.timeScale);
		// The three clicks come from next, prev and close; the Sounds call above emptied the log
		// first.
		Assert.Equal(3, Sounds().Count(s => s.StartsWith("click")));
		Play("wait 0.2s");
		Assert.True(Get<GUITexture>("flash_glow").color.a < 0.5f);

		Play("tap pause");
		Assert.True(Shown("resume"));
		Assert.Equal(0, Time.timeScale);
		Play("tap resume");
		Assert.True(Shown("pause"));
		Play("move little 1 0", "wait 0.5s", "tap pause", "tap restart", "wait 0.1s");
		// Restart puts the moved cat back at its starting x of -3, and the hint shows again.
		Assert.Equal(-3, Named("little").transform.position.x);
		Assert.False(Shown("resume"));
		Assert.True(Shown("hint_text"));
		Play("tap close_hint", "tap pause", "tap main_menu", "wait 3");
		Assert.Equal("menu", Application.loadedLevelName);

		// level_2 is level 1, which is expected to show no hint or flash at all.
		Play("tap start_game", "tap level_2", "wait 0.5s");
		Assert.False(Shown("hint") || Shown("hint_text") || Shown("flash_glow"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void CompletePanelShowsLevelTimeScoreAndSausages()
	{
		ToLevel(0);
		// The waits add up to 65s, which the panel shows as 01 MIN 05 SEC.
		Play("wait 0.1s", "tap close_hint", "wait 64.9s");
		Finish("sausage_1", "sausage_3");
		Assert.Equal("LEVEL 1", Get<GUIText>("level_label").text);
		Assert.Equal("TIME - 01 MIN 05 SEC", Get<GUIText>("time_label").text);
		Assert.Equal("SCORE - 654 POINTS", Get<GUIText>("points_label").text);
		var row = Engine.Objects.Where(o => o.name == "sausage_icon").Select(o => o.GetComponent<GUITexture>()).ToList();
		// The three icons sit 0.075 apart around the centre at 0.5, one for each sausage in level
		// 1.
		Assert.Equal(new[] { 0.425f, 0.5f, 0.575f }, row.Select(t => (float)System.Math.Round(t.transform.position.x, 3)));
		Play("wait 0.5s");
		Assert.Equal(new[] { "sausage_full", "sausage_full", "sausage_empty" }, row.Select(t => t.texture.name));
		Assert.Equal(2, Sounds().Count(s => s.StartsWith("sausage_pop")));
		Assert.True(Shown("next_level"));
		// Two of three sausages earn no medal, but completing level 0 still saves max level 1.
		Assert.False(Shown("won") || Player.GetAllSausages(0));
		Assert.Equal(1, Player.GetMaxLevel());

		Play("tap next_level", "wait 0.1s");
		Assert.Equal(1, AllLevelsClass.GetLevelNumber());
		Finish("sausage_1", "sausage_2");
		Play("wait 1s");
		Assert.False(Shown("won"));
		// Level 1 has two sausages, so collecting both shows the big medal and saves the
		// all-sausages flag.
		Assert.Contains(Engine.Objects, o => o.name == "sausage_icon" && o.GetComponent<GUITexture>().texture.name == "medal_big");
		Assert.True(Player.GetAllSausages(1));
		Play("tap next_level", "wait 0.1s");
		Assert.Equal(2, AllLevelsClass.GetLevelNumber());
		// Going back through the menu and picking level_3 starts level 2 again, with its one
		// sausage.
		Play("tap pause", "tap main_menu", "wait 3", "tap start_game", "tap level_3", "wait 0.1s");
		Assert.Equal(2, AllLevelsClass.GetLevelNumber());
		Assert.Equal("0/1", Get<GUIText>("sausages").text);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void WonPanelShowsTheAllMedalsMarkOnlyWithEveryMedal()
	{
		// Every level but the last gets a medal, and the last is unlocked. The sausage keys use a
		// two-digit, zero-based index.
		for (int i = 0; i < CONST.LEVEL_COUNT - 1; i++) PlayerPrefs.SetInt("player_all_sausages_" + i.ToString("00"), 1);
		PlayerPrefs.SetInt("player_max_level", CONST.LEVEL_COUNT - 1);
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		ToMenu();
		Play("tap start_game", "tap next", "tap level_15", "wait 0.05s");
		Finish();
		// On the last level the won button takes the place of next_level and the usual menu
		// button.
		Assert.False(Shown("next_level") || Shown("main_menu_2"));
		Play("tap won");
		Assert.True(Shown("main_menu_3"));
		Assert.False(Shown("all_medals"));
		// A second run that collects sausage_1 gives the last medal, and only then does the
		// all-medals mark show.
		Play("tap main_menu_3", "wait 3", "tap start_game", "tap next", "tap level_15", "wait 0.05s");
		Finish("sausage_1");
		Play("tap won");
		Assert.True(Shown("all_medals"));
	}

	[Fact]
	public void PointsCountTimeFlooredAtZeroPlusSausages()
	{
		// In the second case the time term is expected to floor at zero, so only the sausage share
		// is left.
		Assert.Equal(650, Player.GetPoints(0, 130, 3));
		Assert.Equal(120, Player.GetPoints(0, 700, 2));
	}

	[Fact]
	public void ProgressIsSavedAndShownOnTheNextLaunch()
	{
		ToLevel(1);
		Finish("sausage_1", "sausage_2");
		// Restarting the engine on the same preferences file acts as a new launch that must read
		// the saved progress.
		Engine.Reset(prefs);
		ToMenu();
		Play("tap start_game");
		// Completing level 1 unlocks the third button, and its two sausages put a medal on level_2
		// only.
		Assert.True(Get<LevelButtonClass>("level_3").selectable);
		Assert.False(Get<LevelButtonClass>("level_4").selectable);
		Assert.Equal("medal", Get<LevelButtonClass>("level_2").textureMadal.name);
		Assert.Null(Get<LevelButtonClass>("level_1").textureMadal);
	}
}
