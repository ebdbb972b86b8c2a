/*
 * Base menu button: each Update finds the scene's GUIClass once and, when this element's menu item
 * is not DEFAULT, passes a detected tap to its MenuItemClick.
 */
using UnityEngine;
[System.Serializable]
public class GUIElementClass : GUIClickClass  {
	
	public MENU_ITEM menuItem;
	
	private GUIClass _GUI;
	
	override public  void Update ()
	{
		base.Update();
	
		if (!_GUI)
			_GUI = (GUIClass)FindObjectOfType(typeof(GUIClass));

		if (menuItem != MENU_ITEM.DEFAULT)
		
		if (IsClick())			
			_GUI.MenuItemClick(menuItem);
		
		
		return;
	
	}
	virtual public  void Hide ()
	{
	
		ResetFinger();
		this.gameObject.active = false;

	}
	
	virtual public  void Unhide ()
	{
		this.gameObject.active = true;

	}
	
	virtual public void  Reset ()
	{

	}
}
