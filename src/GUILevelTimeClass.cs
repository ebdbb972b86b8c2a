/*
 * Menu element that, when shown, looks up its text component and the scene's level logic object.
 */
using UnityEngine;
[System.Serializable]
public class GUILevelTimeClass : GUIElementClass  {

	override public  void Unhide ()
	{
		base.Unhide ();
		GUIText _txt = GetComponent(typeof(GUIText)) as GUIText;
		
		LevelLogicClass levelLogic =  (LevelLogicClass)FindObjectOfType(typeof(LevelLogicClass));
		
		if (_txt)
		{
		}

	}
}
