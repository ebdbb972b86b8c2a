/*
 * An in-game menu controller that switches five containers (HUD, pause, level complete, hint and
 * won) so that one panel shows at a time. Update polls the click buttons each frame, acts on the
 * first match in its else-if order, and plays a click sound unless a cat button or nothing was
 * pressed. Awake stores the instance in a static field that PlaySound reads, so PlaySound needs
 * Awake to have run. Reset prepares each level, and CompleteLevel builds the row of sausage icons.
 * The pause, hint and complete panels call AllLevelsClass.Pause, and Resume calls
 * AllLevelsClass.Resume.
 */
using System;
using System.Collections;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class GameMenuClass : MonoBehaviour
{
	public GameObject gameMenuContainer;

	public GUIClickClass hintButton;

	public GUIClickClass pauseButton;

	public GUIClickClass[] catsButtons;

	public GUIText sausageLabel;

	public GameObject pauseMenuContainer;

	public GUIClickClass resumeButton;

	public GUIClickClass restartButton;

	public GUIClickClass mainMenuButton;

	public GameObject completeMenuContainer;

	public GUIText timeLabel;

	public GameObject sausage;

	private GameObject[] _sausages;

	public Texture[] sausageTextures;

	public GUIText pointsLabel;

	public GUIText levelLabel;

	public GUIClickClass nextButton;

	public GUIClickClass wonButton;

	public GUIClickClass mainMenuButton2;

	public GameObject hintMenuContainer;

	public GUIClickClass closeButton;

	public GUIClickClass nextHintButton;

	public GUIClickClass prevHintButton;

	public GUIText hintLabel;

	public GUIText hintCaption;

	public GUITexture hintIcon;

	public GameObject wonMenuContainer;

	public GUIClickClass mainMenuButton3;

	public GameObject allMedalsP;

	private static GameMenuClass obj;

	private HintClass[] hints;

	private int currentHint;

	public static void HideButton(GUIClickClass button)
	{
		// Hides the button's parent object and its children, so a button's visuals are expected to
		// sit under that parent.
		Active.SetRecursive(button.transform.parent.gameObject, false, false);
	}

	public static void UnhideButton(GUIClickClass button)
	{
		Active.SetRecursive(button.transform.parent.gameObject, true, false);
	}

	private void SetHint(HintClass[] hints)
	{
		// Null and empty lists both store null and hide the button, so later code only has to test
		// hints for null.
		if (hints == null || (hints != null && hints.Length == 0))
		{
			this.hints = null;
			HideButton(hintButton);
		}
		else
		{
			this.hints = hints;
			UnhideButton(hintButton);
		}
	}

	public virtual void Awake()
	{
		obj = this;
	}

	public static void PlaySound()
	{
		obj.GetComponent<AudioSource>().volume = MusicSoundClass.GetSound();
		obj.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Being an iterator, none of this body runs unless it is started as a coroutine.
	/// </summary>
	public virtual IEnumerator Reset(HintClass[] hints)
	{
		Active.SetRecursive(gameMenuContainer, true);
		Active.SetRecursive(pauseMenuContainer, false);
		Active.SetRecursive(completeMenuContainer, false);
		Active.SetRecursive(hintMenuContainer, false);
		SetHint(hints);
		sausageLabel.text = SausageClass.collectedCount + "/" + SausageClass.onLevelCount;
		MusicClass.PlayGameMusic();
		// On level index 0 the hint panel opens by itself after a 0.1 s wait.
		if (AllLevelsClass.GetLevelNumber() == 0)
		{
			yield return new WaitForSeconds(0.1f);
			ShowHint();
		}
	}

	public virtual void Update()
	{
		// A click sound is assumed, and the cat branches and the no-click branch clear it.
		bool playClick = true;
		if (hintButton.IsClick())
		{
			ShowHint();
		}
		else if (pauseButton.IsClick())
		{
			Pause();
		}
		else if (resumeButton.IsClick())
		{
			MusicClass.PlayGameMusic();
			Resume();
		}
		else if (restartButton.IsClick())
		{
			Restart();
		}
		else if (mainMenuButton.IsClick() || mainMenuButton2.IsClick() || mainMenuButton3.IsClick())
		{
			// All three main-menu buttons go through the loader scene "ldr" with "menu" queued,
			// and only the button on the complete panel switches to menu music first.
			if (mainMenuButton2.IsClick())
			{
				MusicClass.PlayMenuMusic();
			}
			new MainMenu();
			AllLevelsClass.ClearAll();
			LoaderClass.loadLevel = "menu";
			Application.LoadLevel("ldr");
		}
		else if (catsButtons[0].IsClick())
		{
			SelectCat(CAT_TYPE.LITTLE, true);
			playClick = false;
		}
		else if (catsButtons[1].IsClick())
		{
			SelectCat(CAT_TYPE.MIDDLE, true);
			playClick = false;
		}
		else if (catsButtons[2].IsClick())
		{
			SelectCat(CAT_TYPE.BIG, true);
			playClick = false;
		}
		else if (nextButton.IsClick())
		{
			NextLevel();
		}
		else if (closeButton.IsClick())
		{
			// Restores the caption's emission colour that ShowHint tints orange.
			hintCaption.font.material.SetColor("_Emission", new Color(0.5f, 0.5f, 0.5f));
			Resume();
		}
		else if (nextHintButton.IsClick())
		{
			// Wraps forward: with 3 hints, index 2 goes to 0.
			if (++currentHint >= hints.Length)
			{
				currentHint = 0;
			}
			UpdateHint();
		}
		else if (prevHintButton.IsClick())
		{
			// Wraps back: with 3 hints, index 0 goes to 2.
			if (--currentHint < 0)
			{
				currentHint = hints.Length - 1;
			}
			UpdateHint();
		}
		else if (wonButton.IsClick())
		{
			MusicClass.PlayMenuMusic();
			Won();
		}
		else
		{
			playClick = false;
		}
		if (playClick)
		{
			PlaySound();
		}
	}

	public virtual void Won()
	{
		Active.SetRecursive(gameMenuContainer, false);
		Active.SetRecursive(pauseMenuContainer, false);
		Active.SetRecursive(completeMenuContainer, false);
		Active.SetRecursive(hintMenuContainer, false);
		Active.SetRecursive(wonMenuContainer, true);
		// The medal picture shows only when every level reports all sausages, and one missing
		// level hides it.
		bool allMedals = true;
		// Every one of the LEVEL_COUNT levels must have its medal.
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			allMedals &= Player.GetAllSausages(i);
		}
		if (allMedals)
		{
			Active.Set(allMedalsP, true);
		}
		else
		{
			Active.Set(allMedalsP, false);
		}
	}

	public virtual void ShowHint()
	{
		AllLevelsClass.Pause();
		Active.SetRecursive(gameMenuContainer, false);
		Active.SetRecursive(pauseMenuContainer, false);
		Active.SetRecursive(completeMenuContainer, false);
		Active.SetRecursive(hintMenuContainer, true);
		Active.SetRecursive(wonMenuContainer, false);
		// UpdateHint indexes hints, so ShowHint needs a non-empty list, and Reset hides the hint
		// button when there is none.
		currentHint = 0;
		UpdateHint();
		hintCaption.font.material.SetColor("_Emission", new Color(0.5f, 0.2f, 0f));
	}

	private void UpdateHint()
	{
		hintLabel.text = hints[currentHint].hintText;
		hintCaption.text = hints[currentHint].hintCaption;
		Texture hintTexture = hints[currentHint].hintTexture;
		hintIcon.texture = hintTexture;
		if (hintTexture)
		{
			// Fits the icon into a 200 by 90 box divided by the menu scale factor and never
			// enlarges it: a 400 by 180 texture at factor 1 gives scale 2 and an inset of (-100,
			// -45, 200, 90).
			float scale = Mathf.Max(Mathf.Max(hintTexture.height / 90f / ResizeMenu.GetScaleFactor(), hintTexture.width / 200f / ResizeMenu.GetScaleFactor()), 1f);
			print(scale);
			hintIcon.pixelInset = new Rect(-hintTexture.width / 2 / scale, -hintTexture.height / 2 / scale, hintTexture.width / scale, hintTexture.height / scale);
		}
		// Next hides on the last hint and previous on the first, so a single hint shows neither.
		Active.Set(nextHintButton, currentHint <= hints.Length - 2);
		Active.SetRecursive(prevHintButton, (currentHint >= 1));
	}

	public virtual void Pause()
	{
		print("pause");
		Active.SetRecursive(gameMenuContainer, false);
		Active.SetRecursive(pauseMenuContainer, true);
		Active.SetRecursive(completeMenuContainer, false);
		Active.SetRecursive(hintMenuContainer, false);
		Active.SetRecursive(wonMenuContainer, false);
		AllLevelsClass.Pause();
		MusicClass.PlayMenuMusic();
	}

	public virtual void Resume()
	{
		print("resume");
		Active.SetRecursive(gameMenuContainer, true);
		Active.SetRecursive(pauseMenuContainer, false);
		Active.SetRecursive(completeMenuContainer, false);
		Active.SetRecursive(hintMenuContainer, false);
		Active.SetRecursive(wonMenuContainer, false);
		// Showing the HUD recursively also reveals the hint button, so it is hidden again when the
		// level has no hints.
		if (hints == null)
		{
			HideButton(hintButton);
		}
		AllLevelsClass.Resume();
	}

	public virtual void Restart()
	{
		AllLevelsClass.RestartLevel();
		MusicClass.PlayGameMusic();
	}

	public virtual void CompleteLevel(float levelTime, float points, bool isLast)
	{
		Active.SetRecursive(gameMenuContainer, false);
		Active.SetRecursive(pauseMenuContainer, false);
		Active.SetRecursive(completeMenuContainer, true);
		Active.SetRecursive(hintMenuContainer, false);
		Active.SetRecursive(wonMenuContainer, false);
		// On the last level, next and this main-menu button are hidden so the won button leads on;
		// on other levels the won button is hidden instead.
		if (isLast)
		{
			HideButton(nextButton);
			HideButton(mainMenuButton2);
		}
		else
		{
			HideButton(wonButton);
		}
		levelLabel.text = "LEVEL " + (AllLevelsClass.GetLevelNumber() + 1);
		// Example: 125.7 s shows "TIME - 02 MIN 05 SEC".
		timeLabel.text = "TIME - " + Mathf.Floor(levelTime / 60).ToString("00") + " MIN " + Mathf.Floor(levelTime % 60).ToString("00") + " SEC";
		// Copies from an earlier completion are destroyed, while the template sausage itself is
		// reused as the first icon.
		if (_sausages != null)
		{
			foreach (GameObject oldSausage in _sausages)
			{
				UnityEngine.Object.Destroy(oldSausage);
			}
		}
		float spacing = 0.075f;
		// Centres the row: 5 sausages give a start of 0.5 - 0.075 * 4 / 2 = 0.35, so the icons sit
		// from 0.35 to 0.65.
		float startX = 0.5f - spacing * (SausageClass.onLevelCount - 1) / 2f;
		Vector3 position = sausage.transform.position;
		position.x = startX;
		sausage.transform.position = position;
		GUITexture sausageTexture = (GUITexture)sausage.GetComponent(typeof(GUITexture));
		float animDelay = 0f;
		_sausages = new GameObject[SausageClass.onLevelCount];
		if (SausageClass.collectedCount > 0)
		{
			SausageAnimClass sausageAnimClass = (SausageAnimClass)sausage.GetComponent(typeof(SausageAnimClass));
			sausageAnimClass.firstTexture = sausageTextures[0];
			sausageAnimClass.secondTexture = sausageTextures[1];
			// Each animated icon starts one step later than the previous one, at delays 1, 2, 3
			// and so on, so the icons play in sequence.
			sausageAnimClass.StartAnim(++animDelay, false);
		}
		else
		{
			sausageTexture.texture = sausageTextures[0];
		}
		int index = 0;
		// Copy k fills slot k + 1, so it counts as collected when k + 1 < collectedCount: with 3
		// of 5 collected, the template and copies 0 and 1 animate, and copies 2 and 3 stay plain.
		while (index < SausageClass.onLevelCount - 1)
		{
			_sausages[index] = (GameObject)UnityEngine.Object.Instantiate(sausage, new Vector3(sausage.transform.position.x + (index + 1) * spacing, 0.525f, 3.1f), Quaternion.identity);
			_sausages[index].transform.parent = sausage.transform.parent;
			sausageTexture = (GUITexture)_sausages[index].GetComponent(typeof(GUITexture));
			SausageAnimClass sausageAnimClass = (SausageAnimClass)_sausages[index].GetComponent(typeof(SausageAnimClass));
			if (index < SausageClass.collectedCount - 1)
			{
				sausageAnimClass.firstTexture = sausageTextures[0];
				sausageAnimClass.secondTexture = sausageTextures[1];
				sausageAnimClass.StartAnim(++animDelay, false);
			}
			else
			{
				sausageTexture.texture = sausageTextures[0];
				sausageAnimClass.NoAnim();
			}
			index++;
		}
		// With every sausage collected, an extra object is placed over the last slot, slightly
		// higher, showing the third texture at its own pixel size.
		if (SausageClass.collectedCount == SausageClass.onLevelCount)
		{
			index = SausageClass.onLevelCount - 1;
			_sausages[index] = (GameObject)UnityEngine.Object.Instantiate(sausage, new Vector3(sausage.transform.position.x + index * spacing, 0.54f, 3.1f), Quaternion.identity);
			_sausages[index].transform.parent = sausage.transform.parent;
			sausageTexture = (GUITexture)_sausages[index].GetComponent(typeof(GUITexture));
			sausageTexture.pixelInset = new Rect(-sausageTextures[2].width / 2, -sausageTextures[2].height / 2, sausageTextures[2].width, sausageTextures[2].height);
			SausageAnimClass sausageAnimClass = (SausageAnimClass)_sausages[index].GetComponent(typeof(SausageAnimClass));
			sausageAnimClass.firstTexture = null;
			sausageAnimClass.secondTexture = sausageTextures[2];
			sausageAnimClass.StartAnim(++animDelay, true);
		}
		pointsLabel.text = "SCORE - " + points.ToString("000") + " POINTS";
		// The level stays paused behind the panel, and the completion music plays once.
		AllLevelsClass.Pause();
		MusicClass.PlayCompleteMusic();
	}

	/// <summary>
	/// The cat buttons are ordered little, middle, big and matched to CAT_TYPE counted from LITTLE;
	/// the selected one is drawn at 0.5 alpha and the others at 0.15.
	/// </summary>
	public virtual void SelectCat(CAT_TYPE type, bool playSound)
	{
		AllLevelsClass.SelectCat(type, playSound);
		for (int i = 0; i < 3; i++)
		{
			GUITexture buttonTexture = catsButtons[i].GetComponent<GUITexture>();
			// Example: MIDDLE gives index 1 when the enum values run on from LITTLE.
			if (i == type - CAT_TYPE.LITTLE)
			{
				Color color = buttonTexture.color;
				color.a = 0.5f;
				buttonTexture.color = color;
			}
			else
			{
				Color color = buttonTexture.color;
				color.a = 0.15f;
				buttonTexture.color = color;
			}
		}
	}

	public virtual void NextLevel()
	{
		AllLevelsClass.NextLevel();
	}
}
