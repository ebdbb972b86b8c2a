/*
 * Checks the splash, manager and menu scenes: the load order, switching panels, choosing a control
 * scheme, level selection, scaling to the screen and the volume sliders. Most tests pass through
 * ToMenu from the base class, which marks the approval screen as seen. The tests then tap named
 * buttons and read positions, preferences, drawn GUI items and the music source. Sounds is called
 * before a step to empty the log, so a later count covers only that step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void SplashWaitsOnFirstLaunchThenOpensTheMenuWithItsMusic()
	{
		MusicSoundClass.SetMusic(0.4f);
		Engine.Start("splash");
		// On first launch the splash stays for about 5s, still up at 4.9s and gone by 5.1s, and
		// the max level loaded is 0.
		Play("wait 4.9s");
		Assert.Equal("splash", Application.loadedLevelName);
		Play("wait 0.2s");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Contains(Engine.lines, l => l.EndsWith("> Load progress"));
		Assert.Contains(Engine.lines, l => l.EndsWith("> Loaded max level = 0"));
		var music = Music();
		Assert.Equal("menu_music", music.clip.name);
		Assert.True(music.loop && music.isPlaying);
		Assert.Equal(0.4f, music.volume);

		// A second launch on the same preferences file skips the wait and reaches the menu within
		// 0.15s.
		Engine.Reset(prefs);
		Engine.Start("splash");
		Play("wait 0.15s");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void ManagerKeepsItsObjectAndLoadsTheMenu()
	{
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		Engine.Start("Manager");
		// Two frames are enough for the manager to load the menu and keep its game object.
		Frames(2);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Contains("load menu", Engine.lines);
		Assert.True(Get<Manager>("game"));
		Play("tap start_game", "tap level_1", "wait 0.5s", "tap close_hint", "tap pause", "tap main_menu", "wait 3");
		Assert.Contains("load level_07", Engine.lines);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void MainMenuSwitchesPanelsAndClicksOncePerHandledTap()
	{
		ToMenu();
		Sounds();
		Assert.True(Shown("start_game"));
		Assert.False(Shown("ipod_main") || Shown("about_text") || Shown("yes"));
		Play("tap about");
		Assert.True(Shown("about_text"));
		Assert.False(Shown("start_game"));
		// Escape from options goes back to the main panel.
		Play("tap back_about", "tap options", "key escape");
		Assert.True(Shown("start_game"));
		Assert.False(Shown("controls"));
		// Escape on the main panel asks before quitting.
		Play("key escape");
		Assert.True(Shown("yes"));
		Assert.False(Shown("start_game"));
		// While the quit question is up, the highscore tap and the corner touch leave it showing.
		Play("tap no", "tap highscore", "touch 5 5 1");
		Assert.True(Shown("yes"));
		// Five clicks are expected for the taps so far.
		Assert.Equal(5, Sounds().Count(s => s.StartsWith("click")));
		Play("tap yes");
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// A z of -1 hides the item; a set scheme shows at 0.1, with its border at 0.3.
	/// </summary>
	static float Z(string name) { return Named(name).transform.localPosition.z; }

	[Fact]
	public void ControlSchemeIsChosenOnTheFirstStartAndFromOptions()
	{
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		ToMenu();
		Play("tap options", "tap controls");
		Assert.Equal(new[] { 0.1f, 0.3f, -1, -1 }, new[] { Z("touch"), Z("touch_border"), Z("tilt"), Z("tilt_border") });
		Play("tap back_controls");
		Assert.True(Shown("music_slider"));

		// With no scheme saved, start_game opens the scheme chooser first, and it has no back
		// button.
		LeftRightJumpClass.SetInputType(INPUT_TYPE.DEFAULT);
		Play("tap back_options", "tap start_game");
		Assert.True(Shown("touch"));
		Assert.False(Shown("back_controls"));
		Play("tap tilt");
		Assert.Equal(new[] { -1, -1, 0.1f, 0.3f }, new[] { Z("touch"), Z("touch_border"), Z("tilt"), Z("tilt_border") });
		// The choice is saved under input_type, and going back then opens the level list instead
		// of options.
		Assert.Equal((int)INPUT_TYPE.ACCELERATION, PlayerPrefs.GetInt("input_type"));
		Play("tap back_controls");
		Assert.True(Shown("level_1"));
		Play("tap back_levels", "tap options", "tap controls", "tap back_controls");
		Assert.True(Shown("music_slider"));
	}

	[Fact]
	public void LevelSelectFollowsProgressAndStartsOnlySelectableLevels()
	{
		// Max level 2 unlocks the first three buttons. The medal key 01 is level 1, which is
		// button level_2.
		PlayerPrefs.SetInt("player_max_level", 2);
		PlayerPrefs.SetInt("player_all_sausages_01", 1);
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		ToMenu();
		Play("tap start_game");
		var second = Get<LevelButtonClass>("level_2");
		Assert.Equal(2, second.label);
		Assert.True(second.selectable && Get<LevelButtonClass>("level_3").selectable);
		Assert.Equal("medal", second.textureMadal.name);
		Assert.Null(Get<LevelButtonClass>("level_3").textureMadal);
		Assert.False(Get<LevelButtonClass>("level_4").selectable);
		Assert.Contains(GUI.drawn, d => d.content == "level_open" && d.angle == -10);
		Assert.Contains(GUI.drawn, d => d.content == "medal");
		// The first page ends with label 15, drawn as the digits 1 and 5.
		Assert.Equal(new[] { "digit_1", "digit_5" }, GUI.drawn.Where(d => d.content.StartsWith("digit")).Select(d => d.content).TakeLast(2));

		Sounds();
		// A locked button starts nothing and plays no click.
		Play("tap level_4");
		Assert.True(Shown("level_1"));
		Assert.Empty(Sounds());
		Play("tap next");
		// The next page starts at 16. It is locked, and there is no further page.
		Assert.Equal(16, Get<LevelButtonClass>("level_1").label);
		Assert.False(Get<LevelButtonClass>("level_1").selectable || Shown("next"));
		Play("tap prev", "tap level_2");
		Assert.Contains(Engine.lines, l => l.EndsWith("> start 2"));
		// Button level_2 logs start 2 but saves the zero-based 1, and the level scene loads 2s
		// later.
		Assert.Equal(1, PlayerPrefs.GetInt("start_level"));
		Play("wait 2");
		Assert.Equal("level_07", Application.loadedLevelName);
		Assert.Equal(1, AllLevelsClass.GetLevelNumber());
	}

	[Fact]
	public void MenuScalesToTheScreenHeight()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Engine.Start("menu");
		Frames(1);
		// At 720 pixels high every size is scaled by the same 0.9375 factor seen in corr: 200
		// becomes 187.5 and 128 becomes 120.
		Assert.Equal(187.5f, Get<GUITexture>("start_game").pixelInset.width, 3);
		var button = Get<LevelButtonClass>("level_1");
		Assert.Equal(120, button.size.x, 3);
		Assert.Equal(7 * 0.9375f, button.corr, 4);
		Assert.Equal(0.275f, Named("level_1").transform.position.x, 4);
		Assert.Equal(120, Get<RotatableGuiItem>("logo").size.x, 3);
		var logo = GUI.drawn.Single(d => d.content == "logo");
		Assert.Equal(-8, logo.angle, 3);
		// The logo is drawn centred across the 1280 width, at 640, and tilted -8 degrees.
		Assert.Equal(640, logo.rect.x + logo.rect.width / 2, 3);
		Assert.Equal(108, logo.rect.y + logo.rect.height / 2, 3);
	}

	[Fact]
	public void SlidersSetTheVolumesFromTheFinger()
	{
		MusicSoundClass.SetMusic(1);
		MusicSoundClass.SetSound(1);
		ToMenu();
		Play("tap options");
		Assert.Equal(135, Get<GUITexture>("music_knob").pixelInset.x, 3);
		// The music knob starts at 135 for full volume. A touch at x 437 sets 0.25, saves it and
		// applies it to the music.
		Play("touch 437 460 1");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("music_value", -1), 3);
		Assert.Equal(0.25f, Music().volume, 3);
		// A drop of 0.75 in volume moves the knob 225 pixels, from 135 to -90.
		Assert.Equal(-90, Get<GUITexture>("music_knob").pixelInset.x, 3);
		// Dragging the sound slider far left sets the volume to 0; the touch at 600 then sets it
		// to 0.79, which the next click plays at.
		Play("touch 400 345 5 -300 0");
		Assert.Equal(0f, PlayerPrefs.GetFloat("sound_value", -1));
		Play("touch 600 345 1");
		Sounds();
		Play("tap back_options");
		Assert.Equal("click 0.79", Sounds().Single());
	}

	[Fact]
	public void MusicFollowsMenuPlayPauseAndComplete()
	{
		PlayerPrefs.SetInt("player_max_level", 1);
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		ToMenu();
		Play("tap start_game", "tap level_2", "wait 3");
		Assert.Equal("game_music", Music().clip.name);
		// Pausing switches to the menu music and resuming switches back to the looping game music.
		Play("tap pause");
		Assert.Equal("menu_music", Music().clip.name);
		Play("tap resume");
		Assert.Equal("game_music", Music().clip.name);
		Assert.True(Music().loop && Music().isPlaying);
		Play("contact little ground 0 1", "contact middle ground 0 1", "contact big ground 0 1",
			"trigger little finish 0 1", "trigger middle finish 0 1", "trigger big finish 0 1", "wait 3");
		// The complete music plays once and does not loop.
		Assert.Equal("complete_music", Music().clip.name);
		Assert.False(Music().loop);
		Assert.Equal(0, Engine.errors);
	}
}
