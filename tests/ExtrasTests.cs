/*
 * xUnit checks that drive the game through World's scripted play (taps, touches, typing, waits)
 * and then read GUI objects, PlayerPrefs and GUI.drawn. They cover menu switching and level
 * locking, the player-name keyboard and its saved list, the console's newest lines and scrollbar,
 * texture animation steps, and touch markers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExtrasTests : World
{
	static string Text(string name) { return Get<GUIText>(name).text; }

	[Fact]
	public void GuiClassSwitchesContainersAndLocksLevels()
	{
		// With max level 14, level 15 still uses font_enabled but tapping it leaves the level list
		// up, while level 14 starts play.
		PlayerPrefs.SetInt("player_max_level", 14);
		ToMenu();
		Assert.True(Shown("gui_start_game"));
		Assert.False(Shown("gui_level_1") || Shown("gui_pause"));
		Play("tap gui_start_game");
		Assert.Equal("font_enabled", Get<GUIText>("gui_level_15").font.name);
		Play("tap gui_level_15");
		Assert.True(Shown("gui_level_1"));
		Play("tap gui_level_14");
		Assert.True(Shown("gui_pause"));
		Assert.False(Shown("gui_level_1"));
		Play("tap gui_pause", "tap gui_next_level", "tap gui_pause", "tap gui_restart", "tap gui_pause");
		Assert.True(Shown("gui_resume"));
		Play("tap gui_main_menu", "tap gui_statistic");
		Assert.True(Shown("gui_main_menu"));
		Assert.False(Shown("gui_start_game"));
		// After the hard reset GetMaxLevel is 0, so level 2 switches to font_disabled and tapping
		// it keeps the level list shown.
		Play("tap gui_main_menu", "tap gui_options", "tap gui_option_player", "cancel", "tap gui_hard_reset");
		Assert.Equal(0, Player.GetMaxLevel());

		Play("tap gui_main_menu", "tap gui_start_game");
		Assert.Equal("font_disabled", Get<GUIText>("gui_level_2").font.name);
		Play("tap gui_level_2");
		Assert.True(Shown("gui_level_1"));
	}

	[Fact]
	public void PlayersAreTypedInWalkedAndKept()
	{
		ToMenu();
		Play("tap gui_options", "tap gui_option_player");
		Assert.Equal("New Player", Text("gui_player"));
		// Cancel marks its keyboard inactive, so an active current one a second later means the
		// name entry opened a new keyboard.
		Play("cancel", "wait 1");
		Assert.True(iPhoneKeyboard.current.active);
		Play("type Tom", "wait 1");
		Assert.Equal("Tom", Text("gui_player"));
		Play("tap gui_prev_player", "type Ann", "wait 1");
		// Names are stored newest first, each followed by ';': Ann then Tom gives "Ann;Tom;".
		Assert.Equal("Ann;Tom;", PlayerPrefs.GetString("PlayersName", ""));
		Assert.Equal("Ann", Text("gui_player"));
		Play("tap gui_next_player", "tap gui_next_player");
		Assert.Equal("Tom", Text("gui_player"));
		Assert.Equal(2, PlayerPrefs.GetInt("ActivePlayer"));
		Play("tap gui_prev_player", "tap gui_prev_player", "cancel", "wait 1");
		Assert.Equal("Ann", Text("gui_player"));

		// Reset keeps the prefs, so Ann is read back.
		Engine.Reset(prefs);
		ToMenu();
		Play("tap gui_options", "tap gui_option_player");
		Assert.Equal("Ann", Text("gui_player"));
		Assert.Null(iPhoneKeyboard.current);
	}

	/// <summary>
	/// GUI.drawn holds only the last frame's draws, and the console lines are its labels.
	/// </summary>
	static string[] Lines() { return GUI.drawn.Where(d => d.kind == "label").Select(d => d.content).ToArray(); }

	[Fact]
	public void ConsoleShowsTheNewestLinesAndScrolls()
	{
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		ToMenu();
		Play("tap start_game", "tap level_1", "wait 0.5s", "tap close_hint", "tap pause", "wait 1s", "tap resume", "wait 0.2s", "touch 85 755 1");
		// Of messages 0..29 the console shows the last 21, 9 through 29, newest at the bottom.
		for (int i = 0; i < 30; i++) Console.AddMessage("message " + i);
		Frames(1);
		// Toggle prefixes "[x] " to its text, which gives the double space before CONSOLE.
		Assert.Matches(@"^\[x\]  CONSOLE \(FPS: \d+\.\d\d\)$", GUI.drawn[0].content);
		Assert.Equal(21, Lines().Length);
		Assert.EndsWith("> message 29", Lines().Last());
		Assert.EndsWith("> message 9", Lines()[0]);
		Assert.Contains(GUI.drawn, d => d.kind == "scrollbar");
		// Touch y counts up from the bottom while GUI y counts down, so y 743 is high on the
		// scrollbar and scrolls toward older lines. y 473 is lower and is clamped to bottom minus
		// size, which shows the newest again.
		Play("touch 20 743 1");
		Assert.Equal(21, Lines().Length);
		Assert.DoesNotContain(Lines(), l => l.EndsWith("> message 29"));
		Assert.DoesNotMatch("> message 9$", Lines()[0]);
		Play("touch 20 473 1");
		Assert.EndsWith("> message 29", Lines().Last());
		// The same touch on the toggle hides the console, leaving no labels.
		Play("touch 85 755 1");
		Assert.Empty(Lines());
	}

	[Fact]
	public void AnimationsStepTexturesAndTouchesAreMarked()
	{
		PlayerPrefs.SetInt("start_level", 1);
		Engine.Start("level_07");
		Frames(2);
		var water = Get<Renderer>("water").material;
		Assert.Equal(6, Get<Renderer>("fence").material.mainTextureScale.x);
		// The water offset steps by -1/3 every 0.3 s and wraps back to 0 after three steps.
		Assert.Equal(-1 / 3f, water.mainTextureOffset.x, 4);
		Play("wait 0.3s");
		Assert.Equal(-2 / 3f, water.mainTextureOffset.x, 4);
		Play("wait 0.3s");
		Assert.Equal(0, water.mainTextureOffset.x, 4);

		var body = Get<UVAnimationClass>("little_body");
		var look = Get<Renderer>("little_body").material;
		// A scale of 0.25 shows one quarter of the texture. After 0.2 s, PlayPack(6) is on
		// little_jump at offset 0.25, and after a further 0.4 s it is back on little_stand.
		Assert.Equal(0.25f, look.mainTextureScale.x);
		body.PlayPack(6);
		Play("wait 0.2s");
		Assert.Equal("little_jump", look.mainTexture.name);
		Assert.Equal(0.25f, look.mainTextureOffset.x);
		Play("wait 0.4s");
		Assert.Equal("little_stand", look.mainTexture.name);
		Assert.False(body.IsEnd());
		Play("wait 1s");
		Assert.True(body.IsEnd());

		Engine.Reset(prefs);
		ToMenu();
		Play("touch 100 100 1");
		Assert.Contains(GUI.drawn, d => d.content == "touch_marker" && d.rect.x == 93 && d.rect.y == 660 && d.rect.width == 16);
	}
}
