using UnityEngine;
using System;

[System.Serializable]
public class GUICatSelectClass : GUIElementClass
{
	private static GUICatSelectClass[] allGUICatSelect;
		
	/// <summary>
	/// Raises every cat button to y 0.90 and drops the chosen one to 0.88; returns false until the
	/// list is found in Update.
	/// </summary>
	public static bool SelectCat(CAT_TYPE catType)
	{
		if (allGUICatSelect == null)
			return false;
		for (int i = 0; i < allGUICatSelect.Length; i++)
		{
			// Cat buttons are taken to follow menu item CAT_1 onward, so CAT_1 maps to LITTLE.
			if(allGUICatSelect[i].menuItem - MENU_ITEM.CAT_1 == catType - CAT_TYPE.LITTLE)
			{
				Vector3 position = allGUICatSelect[i].transform.position;
				position.y = 0.88F;
				allGUICatSelect[i].transform.position = position;
			}
			else
			{
				Vector3 position = allGUICatSelect[i].transform.position;
				position.y = 0.90F;
				allGUICatSelect[i].transform.position = position;
			}
			
		}	
		
		return true;
	}
	override public  void Update ()
	{
		base.Update();
		// The list is built once per scene: it is rebuilt when a scene load has destroyed its buttons.
		if(allGUICatSelect == null || !allGUICatSelect[0])
			allGUICatSelect = (GUICatSelectClass[])FindObjectsOfType(typeof(GUICatSelectClass));
	}
}
