/*
 * Fills level-select buttons for one of two pages of fifteen levels, and starts a level when an
 * unlocked button is clicked. Reset writes each button's label, unlock state and medal from
 * Player, then calls UpdateSettings. Update switches pages or passes the chosen level index to
 * Menu.StartLevel.
 */
using UnityEngine;

[System.Serializable]
public class SelectLevelClass : MonoBehaviour
{
	public GUIClickClass[] levelButtons;
	
	public GUIClickClass prevButton;
	public GUIClickClass nextButton;
	
	public Texture2D medalTexture;
	
	public int currentPage = 0;

	public virtual void Reset()
	{
		for(int i = 0; i < levelButtons.Length; i++)
		{
			GUIClickClass item = levelButtons[i];
			
			LevelButtonClass buttonClass = (LevelButtonClass)item.GetComponent(typeof(LevelButtonClass));
			
			// Fifteen levels per page, so button 3 on page 1 is level index 18 with label 19.
			int levelNumber = i + currentPage*15;
			
			buttonClass.label = levelNumber + 1;
			// A level is unlocked when its index is at most Player's maximum level.
			if (Player.GetMaxLevel() >= levelNumber) buttonClass.selectable = true;
			else buttonClass.selectable = false;
			
			if (Player.GetAllSausages(levelNumber)) buttonClass.textureMadal = medalTexture;
			else buttonClass.textureMadal = null;
			
			buttonClass.UpdateSettings();
		}
		
		// Only two pages exist: page 0 shows next only, and page 1 shows prev only.
		if (currentPage == 0)
		{
			Active.SetRecursive(nextButton, true);
			Active.SetRecursive(prevButton, false);		
		}
		else
		{
			Active.SetRecursive(nextButton, false);
			Active.SetRecursive(prevButton, true);		
		}
	}
	
	public virtual void Update()
	{
		if (nextButton.IsClick()) {Menu.PlaySound(); currentPage = 1; Reset();}  
		else if (prevButton.IsClick()) {Menu.PlaySound(); currentPage = 0; Reset();} 
		else
		{
			for(int i = 0; i < levelButtons.Length; i++)
			{
				GUIClickClass item = levelButtons[i];
			
				LevelButtonClass buttonClass = (LevelButtonClass)item.GetComponent(typeof(LevelButtonClass));
				
				// Locked buttons ignore clicks, and the level index uses the same page arithmetic
				// as Reset.
				if (buttonClass.selectable && item.IsClick()) Menu.StartLevel(i + currentPage*15);
			}
		}
	}
}
