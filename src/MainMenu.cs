/*
 * Holds inspector references for one main menu layout. Each screen has a container object and its
 * buttons, which Menu shows, hides and polls for clicks.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu
{
	public GameObject container;
	public GUIClickClass start_game;
	public GUIClickClass highscore;
	public GUIClickClass options;
	public GUIClickClass about;
	
	public GameObject aboutContainer;
	public GUIClickClass linkButton;
	public GUIClickClass backButton;
	
	public GameObject optionsContainer;
	public GUIClickClass back2Button;
	public GUIClickClass controlsButton;
	
	public GameObject loadingContainer;
	public GameObject selectLevelContainer;
	public GUIClickClass back3Button;
	
	
	public GameObject controlsContainer;
	public GUIClickClass back4Button;
	public GUIClickClass touchButton;
	public GameObject touchBorder;
	public GUIClickClass accelerateButton;
	public GameObject accelerateBorder;
	
	public GameObject exitContainer;
	public GUIClickClass yesButton;
	public GUIClickClass noButton;
	
}
