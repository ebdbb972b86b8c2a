/*
 * Drives the main menu as a set of screens: main, about, options, level select, controls, loading
 * and exit confirmation. Start picks one of two MainMenu layouts and stores it in a static field.
 * It hides every child of this object, then shows only the main container. Update polls the
 * buttons once per frame and switches screens by turning every container off except one.
 * StartLevel saves the chosen level to PlayerPrefs and loads a loader scene. The static methods
 * depend on obj and mainMenu, which Awake and Start assign.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour
{
	private static Menu obj;

	/// <summary>
	/// Two layouts are wired in the inspector, and only the one picked in Start is used afterwards.
	/// </summary>
	public MainMenu mainMenu_iPad;	
	public MainMenu mainMenu_iPod;	
	private static MainMenu mainMenu;
	public bool iPadForce = true;
	
    public virtual void Start () 
    {
    	// With iPadForce left true, the iPad layout is chosen whatever the device generation.
    	if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || iPadForce) 
    	{
    		mainMenu = mainMenu_iPad;
    	}
    	else 
    	{
    		mainMenu = mainMenu_iPod;
    	}    	
    	
    	// Hiding every child first also switches off the unused layout, whose containers are never
    	// touched again.
    	foreach(Transform tr in gameObject.transform)
    	{
       		Active.SetRecursive(tr.gameObject, false);
		}

    	Active.SetRecursive(mainMenu.container, true);
    	Active.SetRecursive(mainMenu.aboutContainer, false);
    	Active.SetRecursive(mainMenu.optionsContainer, false);
    	Active.SetRecursive(mainMenu.loadingContainer, false);
    	Active.SetRecursive(mainMenu.selectLevelContainer, false);
    	Active.SetRecursive(mainMenu.controlsContainer, false);
    	Active.SetRecursive(mainMenu.exitContainer, false);
    }
    
    public static void PlaySound()
    {
    	// Click volume follows the sound setting, in the same range that SliderClass writes.
    	obj.audio.volume = MusicSoundClass.GetSound()*1.0f;
    	obj.audio.Play();
    }
    
    /// <summary>
    /// Set when the controls screen opens with no input type chosen, so the back button there
    /// continues into level selection.
    /// </summary>
    private static bool mustStart;

    /// <summary>
    /// PlaySound and the other static members use obj, so Awake must run before any of them.
    /// </summary>
    public virtual void Awake() {obj = this;}
    
    private void ResizeMenu()
    {
    	ResizeRecurcive(this.gameObject);
    }
    
    private static Rect RectScale(Rect r, float s)
    {
    	// Each component is floored, so scaled insets always land on whole pixels and never round
    	// up.
    	return new Rect(Mathf.Floor(r.x*s), Mathf.Floor(r.y*s), Mathf.Floor(r.width*s), Mathf.Floor(r.height*s));
    }
    
    private static void ResizeRecurcive(GameObject gameObject)
    {
		GUITexture guiTexture = gameObject.GetComponent(typeof(GUITexture)) as GUITexture;
		
    	if (guiTexture)
    	{
    		// A factor of about 0.4167 turns a 240-pixel inset into roughly 100 pixels.
    		guiTexture.pixelInset = RectScale(guiTexture.pixelInset, 0.41666666f);
    	}	
    	
		LevelButtonClass levelButton = gameObject.GetComponent(typeof(LevelButtonClass)) as LevelButtonClass;
		
    	if (levelButton)
    	{
    		levelButton.offsetMedal = levelButton.offsetMedal*0.41666666f;
    		levelButton.size = levelButton.size*0.41666666f;
    		levelButton.sizeMedal = levelButton.sizeMedal*0.41666666f;
    		// The number offset shrinks by the square root of the factor, about 0.645, not by the
    		// factor itself.
    		levelButton.corr = levelButton.corr*Mathf.Sqrt(0.41666666f);
    	}
    	
		RotatableGuiItem guiItem = gameObject.GetComponent(typeof(RotatableGuiItem)) as RotatableGuiItem;
		
    	if (guiItem)
    	{
    		guiItem.size = guiItem.size*0.41666666f;
    	}
    	
    	Vector3 position = gameObject.transform.position;
    	// Horizontal position is pulled toward the screen centre 0.5, so x 0 becomes 0.0286 and x
    	// 1 becomes 0.9714.
    	position.x = (position.x - 0.5f)*0.9428f + 0.5f;
    	gameObject.transform.position = position;
    	
    	foreach(Transform tr in gameObject.transform)
    	{
    		ResizeRecurcive(tr.gameObject);
    	}
    }

	private static float _loadLevelTime = -10; 
	
	public virtual void Update ()
	{
		// Escape on the main screen opens the exit confirmation, and on about, options, level
		// select or exit it returns to the main screen.
		if (Input.GetKeyDown("escape"))
		{
			if (mainMenu.container.active)
				ExitGame();
			else if (mainMenu.aboutContainer.active || mainMenu.optionsContainer.active || mainMenu.selectLevelContainer.active || mainMenu.exitContainer.active)
				MainMenu();
				
		}
	
		bool mustSound = true;
		
		// Start goes straight to level selection only once an input type is set; otherwise the
		// controls screen comes first.
		if (mainMenu.start_game.IsClick())
		{
			if (LeftRightJumpClass.GetInputType() != INPUT_TYPE.DEFAULT) StartGame();
			else SelectControls();
		}
		else if (mainMenu.highscore.IsClick()) 
			ExitGame();
		else if (mainMenu.options.IsClick()) 
			Options();
		else if (mainMenu.about.IsClick()) 
			About();
		else if (mainMenu.linkButton.IsClick()) 
		{
		}
		else if (mainMenu.backButton.IsClick() || mainMenu.back2Button.IsClick() || mainMenu.back3Button.IsClick() || mainMenu.noButton.IsClick())
			MainMenu();
 		else if (mainMenu.controlsButton.IsClick())
 			SelectControls();
 		else if (mainMenu.accelerateButton.IsClick())
 			SetControl(INPUT_TYPE.ACCELERATION);
 		else if (mainMenu.touchButton.IsClick())
 			SetControl(INPUT_TYPE.TOUCH);
 		else if (mainMenu.back4Button.IsClick())
 		{
 			// mustStart is set when controls were chosen from the DEFAULT state, so "back" carries
 			// on into level selection once.
 			if (mustStart) { mustStart = false; StartGame(); }
 			else Options();
 		}
 		else if (mainMenu.yesButton.IsClick())
 			Application.Quit();
		else mustSound = false;
		
		// Because the checks form one else-if chain, at most one click is handled each frame, and
		// it plays one sound.
		if (mustSound) PlaySound();
	}

	private void ExitGame()
	{
    	Active.SetRecursive(mainMenu.container, false);
    	Active.SetRecursive(mainMenu.aboutContainer, false);
    	Active.SetRecursive(mainMenu.optionsContainer, false);
    	Active.SetRecursive(mainMenu.loadingContainer, false);
    	Active.SetRecursive(mainMenu.selectLevelContainer, false);
    	Active.SetRecursive(mainMenu.exitContainer, true);
    }
	
	private void StartGame()
	{
    	Active.SetRecursive(mainMenu.container, false);
    	Active.SetRecursive(mainMenu.aboutContainer, false);
    	Active.SetRecursive(mainMenu.optionsContainer, false);
    	Active.SetRecursive(mainMenu.loadingContainer, false);
    	Active.SetRecursive(mainMenu.selectLevelContainer, true);
    	Active.SetRecursive(mainMenu.controlsContainer, false);
    	Active.SetRecursive(mainMenu.exitContainer, false);
    	
    	SelectLevelClass sl = mainMenu.selectLevelContainer.GetComponent(typeof(SelectLevelClass)) as SelectLevelClass;
    	
    	// Reset refreshes labels, unlock state and medals each time level selection opens.
    	sl.Reset();
    }
    private void Options()
    {
    	Active.SetRecursive(mainMenu.container, false);
    	Active.SetRecursive(mainMenu.aboutContainer, false);
    	Active.SetRecursive(mainMenu.optionsContainer, true);
    	Active.SetRecursive(mainMenu.loadingContainer, false);
    	Active.SetRecursive(mainMenu.selectLevelContainer, false);
    	Active.SetRecursive(mainMenu.controlsContainer, false);
    	Active.SetRecursive(mainMenu.exitContainer, false);
    }
    private void About()
    {
    	Active.SetRecursive(mainMenu.container, false);
    	Active.SetRecursive(mainMenu.aboutContainer, true);
    	Active.SetRecursive(mainMenu.optionsContainer, false);
    	Active.SetRecursive(mainMenu.loadingContainer, false);
    	Active.SetRecursive(mainMenu.selectLevelContainer, false);
    	Active.SetRecursive(mainMenu.controlsContainer, false);
    	Active.SetRecursive(mainMenu.exitContainer, false);
    }
    private void MainMenu() 
    {
    	Active.SetRecursive(mainMenu.container, true);
    	Active.SetRecursive(mainMenu.aboutContainer, false);
    	Active.SetRecursive(mainMenu.optionsContainer, false);
    	Active.SetRecursive(mainMenu.loadingContainer, false);
    	Active.SetRecursive(mainMenu.selectLevelContainer, false);
    	Active.SetRecursive(mainMenu.controlsContainer, false);
    	Active.SetRecursive(mainMenu.exitContainer, false);
    }
    
    public static void StartLevel(int levelNumber)
    {
		// The message shows the level 1-based, so index 0 is logged as start 1.
		Console.AddMessage("start " + (levelNumber + 1));
		
    	Active.SetRecursive(mainMenu.container, false);
    	Active.SetRecursive(mainMenu.aboutContainer, false);
    	Active.SetRecursive(mainMenu.optionsContainer, false);
    	Active.SetRecursive(mainMenu.loadingContainer, true);
    	Active.SetRecursive(mainMenu.selectLevelContainer, false);
    	Active.SetRecursive(mainMenu.controlsContainer, false);
    	Active.SetRecursive(mainMenu.exitContainer, false);
    	
    	// AllLevelsClass.Awake reads this key in the game scene to decide which level to start.
    	PlayerPrefs.SetInt("start_level", levelNumber);
    	PlaySound();
    	
    	LoadGameScene(); 
    }
    
    private static void LoadGameScene()
    {
    	// The scene to load is handed to the loader as a static field before the loader scene
    	// itself is loaded.
    	LoaderClass.loadLevel = "level_07"; 
    	Application.LoadLevel("ldr"); 
    }
    
    public static void SelectControls() 
    {
    	Active.SetRecursive(mainMenu.container, false);
    	Active.SetRecursive(mainMenu.aboutContainer, false);
    	Active.SetRecursive(mainMenu.optionsContainer, false);
    	Active.SetRecursive(mainMenu.loadingContainer, false);
    	Active.SetRecursive(mainMenu.selectLevelContainer, false);
    	Active.SetRecursive(mainMenu.controlsContainer, true);
    	Active.SetRecursive(mainMenu.exitContainer, false);

		// The current input type is applied again so the highlight and the back button match it
		// when the screen opens.
		INPUT_TYPE inputType = LeftRightJumpClass.GetInputType();
		SetControl(inputType);
    }
    
    private static void SetControl(INPUT_TYPE inputType) 
    {
    	Vector3 p;

    	// The chosen option's button and border get z 0.1 and 0.3, and the other option gets -1,
    	// so z order marks the current choice.
    	if (inputType != INPUT_TYPE.ACCELERATION)
    	{
			p = mainMenu.accelerateButton.transform.localPosition;
			p.z = -1;
			mainMenu.accelerateButton.transform.localPosition = p;
			p = mainMenu.accelerateBorder.transform.localPosition;
			p.z = -1;
			mainMenu.accelerateBorder.transform.localPosition = p;
		}
		else
		{
			p = mainMenu.accelerateButton.transform.localPosition;
			p.z = 0.1f;
			mainMenu.accelerateButton.transform.localPosition = p;
			p = mainMenu.accelerateBorder.transform.localPosition;
			p.z = 0.3f;
			mainMenu.accelerateBorder.transform.localPosition = p;
		}
    	    	
    	if (inputType != INPUT_TYPE.TOUCH)
    	{
			p = mainMenu.touchButton.transform.localPosition;
			p.z = -1;
			mainMenu.touchButton.transform.localPosition = p;
			p = mainMenu.touchBorder.transform.localPosition;
			p.z = -1;
			mainMenu.touchBorder.transform.localPosition = p;
		}
		else
		{
			p = mainMenu.touchButton.transform.localPosition;
			p.z = 0.1f;
			mainMenu.touchButton.transform.localPosition = p;
			p = mainMenu.touchBorder.transform.localPosition;
			p.z = 0.3f;
			mainMenu.touchBorder.transform.localPosition = p;
		}	
		
		// With no input chosen, the back button's parent is hidden, so the player must pick touch
		// or acceleration.
		if (inputType == INPUT_TYPE.DEFAULT)
		{
			mustStart = true;
			Active.SetRecursive(mainMenu.back4Button.transform.parent, false);
		}
		else
			Active.SetRecursive(mainMenu.back4Button.transform.parent, true);
		
		// Passing the current type back in, as SelectControls does, stores the same value again.
		LeftRightJumpClass.SetInputType(inputType);
    }
}
