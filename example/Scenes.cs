/*
 * Fills Engine's scene table with builders that create each scene's objects in code. The builders
 * wire fields the way the game scripts read them, using blank textures and named clips as art.
 * Register adds five scenes in build order, and Engine later runs a builder by name. The helpers
 * nest: Obj makes a positioned child, Picture adds a centred GUITexture, Button wraps a clickable
 * picture in its own holder, and Body adds collider, renderer, rigidbody and sound. Menu and Items
 * build the menu scene. Level builds the camera, the in-game GUI and one frame per level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>The objects that each scene would hold, joined as the scripts expect; art is blank placeholders.</summary>
public static partial class Scenes
{
	public static void Register()
	{
		// Engine.Reset keeps the scene table, so a second call returns here instead of adding
		// duplicates. List order is build order: Manager 0, menu 1, level_07 2, ldr 3 and splash
		// 4, the index passed to OnLevelWasLoaded.
		if (Engine.scenes.Count > 0) return;
		Add("Manager", () => Kept().AddComponent<Manager>());
		Add("menu", Menu);
		Add("level_07", Level);
		Add("ldr", () => new GameObject("loader").AddComponent<LoaderClass>());
		Add("splash", () => { Kept(); new GameObject("splash").AddComponent<ldr>(); });
	}

	static void Add(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

	/// <summary>The object kept across loads: progress, music and the debug console.</summary>
	static GameObject Kept()
	{
		// One object carries the music, player, console and touch-marker scripts. Its AudioSource
		// sits on the same object as MusicClass.
		var go = new GameObject("game");
		go.AddComponent<AudioSource>();
		var music = go.AddComponent<MusicClass>();
		music.menuClip = new AudioClip("menu_music");
		music.gameClip = new AudioClip("game_music");
		music.completeClip = new AudioClip("complete_music");
		go.AddComponent<Player>();
		go.AddComponent<Console>();
		go.AddComponent<TestTouches>().touchTexture = new Texture2D("touch_marker", 16, 16);
		return go;
	}

	/// <summary>An object at a world position, under a parent.</summary>
	static GameObject Obj(string name, Object parent, float x, float y, float z = 0)
	{
		var go = new GameObject(name);
		// The parent may be a GameObject or any Component. With null the object stays at the root,
		// where Engine's scene load removes it unless it is marked to keep.
		if (parent) go.transform.parent = parent is GameObject holder ? holder.transform : ((Component)parent).transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static Texture2D Art(string name, int width, int height) { return new Texture2D(name, width, height); }

	/// <summary>A GUITexture centred on a viewport point.</summary>
	static GUITexture Picture(string name, Object parent, float x, float y, int width, int height, float z = 0)
	{
		var texture = Obj(name, parent, x, y, z).AddComponent<GUITexture>();
		texture.texture = Art(name, width, height);
		// The inset centres the image on the object's point: 480 by 320 gives (-240, -160, 480,
		// 320). Integer division rounds odd sizes toward zero, so a width of 25 gives -12.
		texture.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return texture;
	}

	/// <summary>A clickable picture under a holder of its own, which hides and shows it.</summary>
	static GUIClickClass Button(string name, Object parent, float x, float y, int width = 200, int height = 60)
	{
		// Holder and picture share one point. The click script goes on the picture, whose
		// transform parent is the holder.
		var holder = Obj(name + "_holder", parent, x, y);
		return Picture(name, holder.transform, x, y, width, height).gameObject.AddComponent<GUIClickClass>();
	}

	static void Menu()
	{
		var root = new GameObject("menu");
		root.AddComponent<AudioSource>().clip = new AudioClip("click");
		var menu = root.AddComponent<Menu>();
		root.AddComponent<ResizeMenu>();
		// MainMenu is created with new rather than added as a component, and it collects the
		// containers and buttons built below.
		var m = menu.mainMenu_iPad = new MainMenu();
		Picture("ipod_main", root.transform, 0.5f, 0.5f, 480, 320);

		// Each panel is an empty object at 0, 0 that groups one screen. Its children keep their
		// own viewport points.
		var main = m.container = Obj("main", root.transform, 0, 0);
		m.start_game = Button("start_game", main.transform, 0.5f, 0.62f);
		m.highscore = Button("highscore", main.transform, 0.5f, 0.48f);
		m.options = Button("options", main.transform, 0.5f, 0.34f);
		m.about = Button("about", main.transform, 0.5f, 0.2f);
		var logo = Obj("logo", main.transform, 0.5f, 0.85f).AddComponent<RotatableGuiItem>();
		logo.texture = Art("logo", 256, 128);
		logo.angle = -8;

		var about = m.aboutContainer = Obj("about_panel", root.transform, 0, 0);
		Picture("about_text", about.transform, 0.5f, 0.6f, 600, 300);
		m.linkButton = Button("link", about.transform, 0.5f, 0.3f);
		m.backButton = Button("back_about", about.transform, 0.1f, 0.1f, 120);

		var options = m.optionsContainer = Obj("options_panel", root.transform, 0, 0);
		m.back2Button = Button("back_options", options.transform, 0.1f, 0.1f, 120);
		m.controlsButton = Button("controls", options.transform, 0.5f, 0.3f);
		Slider("music", options, SLIDER_TYPE.MUSIC, 0.6f);
		Slider("sound", options, SLIDER_TYPE.SOUND, 0.45f);

		m.loadingContainer = Picture("loading", root.transform, 0.5f, 0.5f, 300, 80).gameObject;

		var select = m.selectLevelContainer = Obj("level_select", root.transform, 0, 0);
		var levels = select.AddComponent<SelectLevelClass>();
		var digits = new Texture2D[10];
		for (int d = 0; d < 10; d++) digits[d] = Art("digit_" + d, 24, 32);
		Texture2D active = Art("level_open", 128, 128), inactive = Art("level_locked", 128, 128);
		levels.levelButtons = new GUIClickClass[15];
		for (int i = 0; i < 15; i++)
		{
			// Lays out 15 buttons in three rows of five. For i = 7, column 2 and row 1 give x =
			// 0.2 + 2 × 0.15 = 0.5 and y = 0.75 − 0.2 = 0.55.
			float x = 0.2f + i % 5 * 0.15f, y = 0.75f - i / 5 * 0.2f;
			var holder = Obj("level_" + (i + 1) + "_holder", select.transform, x, y);
			var go = Obj("level_" + (i + 1), holder.transform, x, y);
			// These GUITextures get no texture here. LevelButtonClass is handed the open, locked
			// and digit textures instead.
			go.AddComponent<GUITexture>().pixelInset = new Rect(-64, -64, 128, 128);
			levels.levelButtons[i] = go.AddComponent<GUIClickClass>();
			var look = go.AddComponent<LevelButtonClass>();
			look.textureActive = active;
			look.textureInactive = inactive;
			look.textureNumbers = digits;
			// Tilts cycle through -10, 0 and 10 degrees across consecutive buttons.
			look.angle = (i % 3 - 1) * 10;
			look.offsetMedal = new Vector2(20, 10);
		}
		levels.medalTexture = Art("medal", 37, 66);
		levels.prevButton = Button("prev", select.transform, 0.1f, 0.1f, 100);
		levels.nextButton = Button("next", select.transform, 0.9f, 0.1f, 100);
		m.back3Button = Button("back_levels", select.transform, 0.5f, 0.1f, 120);

		var controls = m.controlsContainer = Obj("controls_panel", root.transform, 0, 0);
		m.touchButton = Button("touch", controls.transform, 0.3f, 0.5f, 200, 200);
		m.touchBorder = Picture("touch_border", controls.transform, 0.3f, 0.5f, 220, 220).gameObject;
		m.accelerateButton = Button("tilt", controls.transform, 0.7f, 0.5f, 200, 200);
		m.accelerateBorder = Picture("tilt_border", controls.transform, 0.7f, 0.5f, 220, 220).gameObject;
		m.back4Button = Button("back_controls", controls.transform, 0.1f, 0.1f, 120);

		var exit = m.exitContainer = Obj("exit_panel", root.transform, 0, 0);
		Picture("exit_question", exit.transform, 0.5f, 0.6f, 400, 100);
		m.yesButton = Button("yes", exit.transform, 0.35f, 0.4f, 120);
		m.noButton = Button("no", exit.transform, 0.65f, 0.4f, 120);
		Items();
	}

	/// <summary>The container menu that GUIClass switches, in a column at the right edge.</summary>
	static void Items()
	{
		var gui = new GameObject("gui").AddComponent<GUIClass>();
		var main = Container(gui, MENU_ITEM_CONTAINER.MAIN_MENU, "START_GAME", "OPTIONS", "STATISTIC", "OPEN_FEINT");
		var levels = Container(gui, MENU_ITEM_CONTAINER.LEVEL_SELECT, "MAIN_MENU");
		Font enabled = new Font("font_enabled"), disabled = new Font("font_disabled");
		for (int i = 0; i < 15; i++)
		{
			// Takes the i-th MENU_ITEM after LEVEL_01 and stacks the items at x 0.93, 0.05 apart,
			// so level 15 sits at y 0.9 − 14 × 0.05 = 0.2. Each label L1 to L15 starts in the
			// disabled font.
			var level = Item<GUILevelSelectClass>("gui_level_" + (i + 1), levels, MENU_ITEM.LEVEL_01 + i, 0.93f, 0.9f - i * 0.05f);
			level.fontEnabled = enabled;
			level.fontDisabled = disabled;
			var text = level.gameObject.AddComponent<GUIText>();
			text.text = "L" + (i + 1);
			text.font = disabled;
		}
		var game = Container(gui, MENU_ITEM_CONTAINER.GAME_MENU, "PAUSE", "CAT_1");
		Item<GUILevelTimeClass>("gui_level_time", game, MENU_ITEM.DEFAULT, 0.93f, 0.5f).gameObject.AddComponent<GUIText>();
		Container(gui, MENU_ITEM_CONTAINER.PAUSE_MENU, "RESUME", "RESTART", "NEXT_LEVEL", "MAIN_MENU");
		Container(gui, MENU_ITEM_CONTAINER.OPTION_MENU, "OPTION_PLAYER", "MAIN_MENU");
		var players = Container(gui, MENU_ITEM_CONTAINER.OPTION_PLAYER, "NEXT_PLAYER", "PREV_PLAYER", "HARD_RESET", "MAIN_MENU");
		var name = Item<GUISelectPlayerClass>("gui_player", players, MENU_ITEM.DEFAULT, 0.93f, 0.5f);
		name.gameObject.AddComponent<GUIText>().font = enabled;
		// The player name item starts inactive.
		name.gameObject.active = false;
		var statistic = Container(gui, MENU_ITEM_CONTAINER.STATISTIC_MENU, "MAIN_MENU");
		Obj("gui_statistic", statistic, 0.93f, 0.5f).AddComponent<GUIStatisticClass>();
	}

	static GUIContainerClass Container(Object parent, MENU_ITEM_CONTAINER kind, params string[] items)
	{
		var container = Obj("gui_" + kind.ToString().ToLower(), parent, 0, 0).AddComponent<GUIContainerClass>();
		container.menuItemContainer = kind;
		for (int i = 0; i < items.Length; i++)
		{
			// Item strings must be exact MENU_ITEM names, because Enum.Parse throws on any other.
			var item = (MENU_ITEM)Enum.Parse(typeof(MENU_ITEM), items[i]);
			// Icons stack down the right edge from y 0.9 in steps of 0.08, so the fourth sits at
			// 0.66. Each texture is named after its object.
			var picture = Item<GUIElementClass>("gui_" + items[i].ToLower(), container, item, 0.97f, 0.9f - i * 0.08f).gameObject.AddComponent<GUITexture>();
			picture.texture = Art(picture.name, 40, 40);
			picture.pixelInset = new Rect(-20, -20, 40, 40);
		}
		return container;
	}

	static T Item<T>(string name, Object parent, MENU_ITEM item, float x, float y) where T : GUIElementClass
	{
		var element = Obj(name, parent, x, y).AddComponent<T>();
		element.menuItem = item;
		return element;
	}

	/// <summary>A track and its knob, side by side so that each is scaled once.</summary>
	static void Slider(string name, GameObject parent, SLIDER_TYPE type, float y)
	{
		// Track and knob are both children of parent at the same point, so the knob is not nested
		// under the track. SliderClass reaches the knob through sl.
		var slider = Picture(name + "_slider", parent.transform, 0.5f, y, 300, 30).gameObject.AddComponent<SliderClass>();
		slider.type = type;
		slider.sl = Picture(name + "_knob", parent.transform, 0.5f, y, 30, 40);
	}

	static T Body<T>(string name, Object parent, float x, float y, string tag = "Untagged", float mass = 1) where T : Component
	{
		var go = Obj(name, parent, x, y);
		go.tag = tag;
		go.AddComponent<Collider>();
		go.AddComponent<Renderer>().material.mainTexture = Art(name, 64, 64);
		go.AddComponent<Rigidbody>().mass = mass;
		go.AddComponent<AudioSource>().clip = new AudioClip(name + "_sound");
		return go.AddComponent<T>();
	}

	static GUIText Label(string name, Object parent, float x, float y, string text = "")
	{
		var label = Obj(name, parent, x, y).AddComponent<GUIText>();
		label.text = text;
		// Each label gets a font of its own, named after the label.
		label.font = new Font(name + "_font");
		return label;
	}

	static void Level()
	{
		// The camera sits 10 units in front of the play plane, centred at y 1.5. With orthographic
		// size 3 it sees 3 units above and below that centre.
		var camera = Obj("main_camera", null, 0, 1.5f, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 3;
		camera.AddComponent<FollowCat>();

		var menu = GameGUI();
		var all = new GameObject("levels").AddComponent<AllLevelsClass>();
		all.gameMenu = menu;
		// Levels after the two hand-built ones are plain frames with one sausage and the finish at
		// x 8, named level_3 onwards up to CONST.LEVEL_COUNT. With a count of 2 or less the list
		// stays at two.
		var levels = new List<LevelClass> { LevelOne(), LevelTwo() };
		while (levels.Count < CONST.LEVEL_COUNT) levels.Add(Frame("level_" + (levels.Count + 1), 1, 8));
		all.levels = levels.ToArray();
	}

	/// <summary>A level's frame: cats, borders, background, finish, sausages and logic.</summary>
	static LevelClass Frame(string name, int sausages, float finishX)
	{
		var level = new GameObject(name).AddComponent<LevelClass>();
		var cats = Obj("cats", level, 0, 0);
		cats.tag = "cats";
		var control = cats.AddComponent<CatsControlClass>();
		var names = new[] { "little", "middle", "big" };
		control.cats = new CatClass[3];
		for (int i = 0; i < 3; i++)
		{
			// Cats stand at x -3, -2 and -1, y 0.3, tagged dynamic. Their masses are 1, 1.5 and 3,
			// jump heights 0.5, 0.75 and 1, and types 1 to 3.
			var cat = control.cats[i] = Body<CatClass>(names[i], cats.transform, -3 + i, 0.3f, "dynamic", new[] { 1f, 1.5f, 3f }[i]);
			cat.type = (CAT_TYPE)(i + 1);
			cat.jumpHeight = 0.5f + 0.25f * i;
			cat.jumpClip = new AudioClip("jump");
			cat.deadClip = new AudioClip("dead");
			cat.switchClip = new AudioClip("switch");
			// The visible body is a child 0.1 to the right of its cat and carries the UV
			// animation. The feet collider hangs under a separate frame child 0.1 lower.
			var body = Obj(names[i] + "_body", cat, -3 + i + 0.1f, 0.3f);
			body.AddComponent<Renderer>();
			var animation = body.AddComponent<UVAnimationClass>();
			// Stand and jump have 2 and 4 frames on 256 by 64 textures. Walk has 8 frames and
			// vLength 2 on a texture twice as tall.
			animation.list = new[] {
				new UVAnimationElementClass { texture = Art(names[i] + "_stand", 256, 64), frames = new[] { 0, 1 }, FPS = 2 },
				new UVAnimationElementClass { texture = Art(names[i] + "_jump", 256, 64), frames = new[] { 0, 1, 2, 3 }, FPS = 8 },
				new UVAnimationElementClass { texture = Art(names[i] + "_walk", 256, 128), frames = new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, vLength = 2 } };
			animation.pack = new[] { new[] { 0 }, new[] { 2 }, new[] { 0 }, new[] { 1 }, new[] { 1 }, new[] { 1 }, new[] { 1, 0 } }
				.Select(list => new AnimationPackClass { list = list }).ToArray();
			Obj(names[i] + "_feet", Obj(names[i] + "_frame", cat, -3 + i, 0.2f).transform, -3 + i, 0.2f).AddComponent<Collider>();
		}
		// Borders mark x -6 and x 10. The background sits behind at z 5, stretched 20 by 8 around
		// (2, 1.5).
		Obj("left_border", level, -6, 0).tag = "left_border";
		Obj("right_border", level, 10, 0).tag = "right_border";
		var back = Obj("back_ground", level, 2, 1.5f, 5);
		back.tag = "back_ground";
		back.transform.localScale = new Vector3(20, 8, 1);
		back.AddComponent<Renderer>().material.mainTexture = Art("back_ground", 1024, 512);
		// The ground collider is at y -0.5, below the cats at 0.3.
		Obj("ground", level, 2, -0.5f).AddComponent<Collider>();
		var finish = Obj("finish", level, finishX, 0.3f);
		finish.AddComponent<Collider>();
		finish.AddComponent<FinishClass>();
		for (int i = 1; i <= sausages; i++)
		{
			// Sausages sit at x = 2i − 1 and height 0.5, so three sausages give x 1, 3 and 5.
			var sausage = Obj("sausage_" + i, level, i * 2 - 1, 0.5f);
			sausage.tag = "sausage";
			sausage.AddComponent<Collider>();
			sausage.AddComponent<Renderer>().material.mainTexture = Art("sausage", 32, 16);
			sausage.AddComponent<AudioSource>().clip = new AudioClip("sausage");
			sausage.AddComponent<SausageClass>();
		}
		Obj("level_logic", level, 0, 0).AddComponent<LevelLogicClass>();
		// The pit at (4, -2) lies below the ground and carries DeadZoneClass.
		var pit = Obj("pit", level, 4, -2);
		pit.AddComponent<Collider>();
		pit.AddComponent<DeadZoneClass>();
		return level;
	}

	static ButtonClass Button(string name, Object parent, float x, ActiveObjectClass target)
	{
		// This Button overload builds a switch on the ground at y 0, not a GUI button. C# picks it
		// when the fourth argument is an ActiveObjectClass, as with the door and bridges.
		var button = Obj(name, parent, x, 0);
		button.AddComponent<Collider>();
		// The top plate is a child 0.02 above the switch.
		Obj(name + "_top", button, x, 0.02f).AddComponent<Renderer>().material.mainTexture = Art("button_top", 64, 16);
		var press = button.AddComponent<ButtonClass>();
		press.activeObject = target;
		return press;
	}

	static LevelClass LevelOne()
	{
		var level = Frame("level_1", 3, 8);
		level.hints = new[] {
			new HintClass { hintText = "Tap twice to jump", hintCaption = "JUMP", hintTexture = Art("hint_jump", 400, 90) },
			new HintClass { hintText = "Switch cats with the buttons above", hintCaption = "CATS", hintTexture = Art("hint_cats", 100, 100) } };
		// Door, bridges and swing are kinematic, so Engine.Frame does not move them by velocity.
		// Each switch is placed one unit left of its target, at 5 for the door and 1 for the
		// bridge.
		var door = Body<DoorClass>("door", level, 6, 0.5f, "dynamic");
		door.rigidbody.isKinematic = true;
		Button("door_button", level, 5, door);
		var bridge = Body<BridgeClass>("bridge_h", level, 2, 0);
		bridge.rigidbody.isKinematic = true;
		bridge.gameObject.AddComponent<ConfigurableJoint>();
		Button("bridge_h_button", level, 1, bridge);
		Body<BatutClass>("trampoline", level, 0, 0);
		Body<SwingClass>("swing", level, -2, 0.1f).rigidbody.isKinematic = true;
		Body<BoxSound>("box", level, 3, 0.25f, "dynamic", 2);
		Obj("wall", level, 9.5f, 0.5f).AddComponent<Collider>();
		return level;
	}

	static LevelClass LevelTwo()
	{
		var level = Frame("level_2", 2, 9);
		level.hints = new HintClass[0];
		var bridge = Body<BridgeClass>("bridge_v", level, 3, 0);
		bridge.rigidbody.isKinematic = true;
		bridge.type = BRIDGE_TYPE.VERTICAL;
		bridge.side = -1;
		bridge.maxSlideDistance = 1;
		bridge.gameObject.AddComponent<ConfigurableJoint>();
		Button("bridge_v_button", level, 2, bridge);
		var board = Body<HangingBoardClass>("board", level, 5, 1);
		board.gameObject.AddComponent<ConfigurableJoint>();
		Body<WheelClass>("wheel", level, 7, 2, "dynamic", 5);
		var water = Obj("water", level, 4, -1.5f);
		water.AddComponent<Renderer>().material.mainTexture = Art("water", 128, 32);
		water.AddComponent<slideUV>();
		var fence = Obj("fence", level, 0, 1);
		fence.AddComponent<Renderer>().material.mainTexture = Art("fence", 32, 32);
		fence.AddComponent<SetTile>().value = 6;
		var marker = Picture("little_marker", level, 0, 0, 32, 32);
		// Last picks the most recently built object named little. That is this level's cat, since
		// level_1's cats were built earlier and Objects leaves out destroyed ones.
		marker.gameObject.AddComponent<Sprite>().parentTransform = Engine.Objects.Last(o => o.name == "little").transform;
		return level;
	}

	/// <summary>The in-game menus that GameMenuClass binds.</summary>
	static GameMenuClass GameGUI()
	{
		var go = new GameObject("game_menu");
		go.AddComponent<AudioSource>().clip = new AudioClip("click");
		var m = go.AddComponent<GameMenuClass>();

		var game = m.gameMenuContainer = Obj("game_gui", go, 0, 0);
		// These calls take the GUI Button overload, giving 60 by 60 icons near the top left.
		m.hintButton = Button("hint", game, 0.06f, 0.92f, 60, 60);
		m.pauseButton = Button("pause", game, 0.14f, 0.92f, 60, 60);
		m.sausageLabel = Label("sausages", game, 0.45f, 0.95f);
		var select = Obj("cat_select", game, 0, 0);
		select.AddComponent<GUIClass>();
		m.catsButtons = new GUIClickClass[3];
		for (int i = 0; i < 3; i++)
		{
			// Cat buttons sit at x 0.8, 0.87 and 0.94 and take CAT_1 onward as their menu items.
			var holder = Obj("cat_" + (i + 1) + "_holder", select, 0.8f + i * 0.07f, 0.9f);
			var picture = Picture("cat_" + (i + 1), holder, 0.8f + i * 0.07f, 0.9f, 64, 64);
			var button = picture.gameObject.AddComponent<GUICatSelectClass>();
			button.menuItem = MENU_ITEM.CAT_1 + i;
			m.catsButtons[i] = button;
		}
		// hintButton's transform parent is the hint_holder made by Button, so the flash effect is
		// a sibling of the hint picture under the same holder.
		var flash = Obj("flash_hint", m.hintButton.transform.parent, 0.06f, 0.92f);
		flash.AddComponent<FlashHintClass>();
		Picture("flash_glow", flash, 0.06f, 0.92f, 80, 80);
		Picture("flash_ring", flash, 0.06f, 0.92f, 100, 100);

		var pause = m.pauseMenuContainer = Obj("pause_panel", go, 0, 0);
		m.resumeButton = Button("resume", pause, 0.5f, 0.6f);
		m.restartButton = Button("restart", pause, 0.5f, 0.45f);
		m.mainMenuButton = Button("main_menu", pause, 0.5f, 0.3f);

		var complete = m.completeMenuContainer = Obj("complete_panel", go, 0, 0);
		m.levelLabel = Label("level_label", complete, 0.4f, 0.8f);
		m.timeLabel = Label("time_label", complete, 0.35f, 0.7f);
		m.pointsLabel = Label("points_label", complete, 0.35f, 0.62f);
		// Given z 3.1, unlike the default 0 of the other pictures on the panel. Show prints this
		// z.
		m.sausage = Picture("sausage_icon", complete, 0.5f, 0.525f, 32, 32, 3.1f).gameObject;
		m.sausage.AddComponent<AudioSource>();
		var anim = m.sausage.AddComponent<SausageAnimClass>();
		anim.sausageClip = new AudioClip("sausage_pop");
		anim.medalClip = new AudioClip("medal");
		// In order: empty sausage, full sausage, then a big medal.
		m.sausageTextures = new Texture[] { Art("sausage_empty", 32, 32), Art("sausage_full", 32, 32), Art("medal_big", 48, 80) };
		// next_level and won sit at the same spot.
		m.nextButton = Button("next_level", complete, 0.7f, 0.3f);
		m.wonButton = Button("won", complete, 0.7f, 0.3f);
		m.mainMenuButton2 = Button("main_menu_2", complete, 0.3f, 0.3f);

		var hint = m.hintMenuContainer = Obj("hint_panel", go, 0, 0);
		m.hintCaption = Label("hint_caption", hint, 0.4f, 0.8f);
		m.hintLabel = Label("hint_text", hint, 0.3f, 0.4f);
		m.hintIcon = Picture("hint_icon", hint, 0.5f, 0.6f, 0, 0);
		m.closeButton = Button("close_hint", hint, 0.5f, 0.2f, 120);
		m.nextHintButton = Button("next_hint", hint, 0.8f, 0.2f, 80);
		m.prevHintButton = Button("prev_hint", hint, 0.2f, 0.2f, 80);

		var won = m.wonMenuContainer = Obj("won_panel", go, 0, 0);
		Label("won_text", won, 0.4f, 0.7f, "YOU WON");
		m.allMedalsP = Picture("all_medals", won, 0.5f, 0.5f, 128, 128).gameObject;
		m.mainMenuButton3 = Button("main_menu_3", won, 0.5f, 0.3f);
		Active.SetRecursive(won, false);
		return m;
	}
}
