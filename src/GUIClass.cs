/*
 * Routes menu clicks to screens. Reset gathers every GUIContainerClass child, including inactive
 * ones, and ActivateContainer shows only the container whose ID matches while hiding the rest.
 * Start resets the containers, which in turn reset their elements, then opens the main menu. After
 * that, elements call MenuItemClick, which either switches screens or hands player selection and
 * progress reset to static methods.
 */
using UnityEngine;
[System.Serializable]
public class GUIClass : MonoBehaviour  {

	private Component[] _GUIContainers;
	/// <summary>
	/// Starts at DEFAULT so the first switch, to MAIN_MENU in Start, is not skipped as a repeat.
	/// </summary>
	private MENU_ITEM_CONTAINER activeMenuItemContainer = MENU_ITEM_CONTAINER.DEFAULT;
	
	virtual public  void Reset (){	
		
		
		_GUIContainers = GetComponentsInChildren(typeof(GUIContainerClass), true );
		foreach (GUIContainerClass guiContainer in _GUIContainers)
			guiContainer.Reset();
	}
	
	/// <summary>
	/// Reset must have run first, since this loops over the containers that Reset collects.
	/// </summary>
	virtual public  void ActivateContainer ( MENU_ITEM_CONTAINER menuItemContainer ){
		


		if (menuItemContainer == activeMenuItemContainer)
			return;
		
		foreach (GUIContainerClass guiContainer in _GUIContainers){
	
			
			if (guiContainer.menuItemContainer == menuItemContainer)
				guiContainer.Unhide();
			else
				guiContainer.Hide();
		}
		
		activeMenuItemContainer =  menuItemContainer;
	}
	
	virtual public  void Start (){
		Reset();	
		ActivateContainer(MENU_ITEM_CONTAINER.MAIN_MENU);
	levelLogic = 	(LevelLogicClass)FindObjectOfType(typeof(LevelLogicClass));
	}
	
	LevelLogicClass levelLogic;
	
	virtual public  void Update ()
	{ 
		// Repeated every frame until a GUISelectPlayerClass is found.
		if (!_selectPlayer)
		  _selectPlayer=	(GUISelectPlayerClass)FindObjectOfType(typeof(GUISelectPlayerClass));
	}
	
	private GUISelectPlayerClass _selectPlayer;
	
	virtual public void MenuItemClick (MENU_ITEM menuItem)
	{		
		print(menuItem);

		switch(menuItem)
		{
		    case MENU_ITEM.START_GAME:
		    	ActivateContainer(MENU_ITEM_CONTAINER.LEVEL_SELECT);
			break;
        	
			// Cat buttons change no screen here.
			case MENU_ITEM.CAT_1:
				
			break;		

			case MENU_ITEM.CAT_2:
				
			break;
			
			case MENU_ITEM.CAT_3:
				
			break;

			
			case MENU_ITEM.PAUSE:

				ActivateContainer(MENU_ITEM_CONTAINER.PAUSE_MENU);
			break;
			
			case MENU_ITEM.RESUME:
				
				ActivateContainer(MENU_ITEM_CONTAINER.GAME_MENU);
			break;
			
			case MENU_ITEM.RESTART:
				ActivateContainer(MENU_ITEM_CONTAINER.GAME_MENU);
				
			break;

			case MENU_ITEM.MAIN_MENU:				
				ActivateContainer(MENU_ITEM_CONTAINER.MAIN_MENU);
			break;


			case MENU_ITEM.NEXT_LEVEL:				
				ActivateContainer(MENU_ITEM_CONTAINER.GAME_MENU);
			break;

			case MENU_ITEM.OPTIONS:
				ActivateContainer(MENU_ITEM_CONTAINER.OPTION_MENU);
			break;
						
			case MENU_ITEM.OPTION_PLAYER:
				ActivateContainer(MENU_ITEM_CONTAINER.OPTION_PLAYER);
			break;
														   			
			// Player cycling works on the selector's static state, so no instance reference is
			// needed.
			case MENU_ITEM.NEXT_PLAYER:
				GUISelectPlayerClass.NextPlayer();
			break;
			   
			case MENU_ITEM.PREV_PLAYER:
			   GUISelectPlayerClass.PrevPlayer();
			break;
			   		   
			case MENU_ITEM.HARD_RESET:
			   Player.ResetProgress();
			break;
			
			case MENU_ITEM.OPEN_FEINT:
				break ;
				
			case MENU_ITEM.STATISTIC:
				ActivateContainer(MENU_ITEM_CONTAINER.STATISTIC_MENU);
				break;
			
			// Any other item is read as a level button: LEVEL_01 is level 0, and only 14 levels,
			// LEVEL_01 to LEVEL_14, start play.
			default:
				// Enum subtraction gives an offset; items that come before LEVEL_01 go negative
				// and fall outside the range, so they do nothing.
				int levelN = menuItem - MENU_ITEM.LEVEL_01;
				if (levelN>=0&&levelN<14)
				{
					ActivateContainer(MENU_ITEM_CONTAINER.GAME_MENU);
				}
			break;
		}
	}
}
