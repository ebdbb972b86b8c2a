/*
 * Groups the elements of one menu screen: Reset collects all GUIElementClass children, inactive
 * ones included, and Hide or Unhide switch each element before switching this object itself.
 */
using UnityEngine;
[System.Serializable]
public class GUIContainerClass : MonoBehaviour  {
	
		
	public MENU_ITEM_CONTAINER menuItemContainer;
	/// <summary>
	/// Null until Reset runs, and both Hide and Unhide need it filled.
	/// </summary>
	public Component[] _GUIElements;
	
	virtual public  void Reset ()
	{		
		_GUIElements = GetComponentsInChildren(typeof(GUIElementClass), true ) ;
		foreach (GUIElementClass guiElement in _GUIElements)
			guiElement.Reset();
	}
	
	virtual public  void Update (){}
	
	virtual public  void Hide (){
		foreach(GUIElementClass _element in _GUIElements)
			_element.Hide();
			
		this.gameObject.active = false;
	}
	
	virtual public  void Unhide (){
		foreach(GUIElementClass _element in _GUIElements)
			_element.Unhide();
			
		this.gameObject.active = true;		
	}
	
}
