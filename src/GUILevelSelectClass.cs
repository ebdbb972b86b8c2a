using UnityEngine;
[System.Serializable]
public class GUILevelSelectClass : GUIElementClass  {

	public Font fontEnabled;
	public Font fontDisabled;
	
	private bool _enabled;
	
	override public  void Unhide ()
	{
		base.Unhide ();
		
		GUIText _txt = GetComponent(typeof(GUIText)) as GUIText;
		
		if ( _txt)
		{
			// Level buttons follow GUIClass numbering, LEVEL_01 being level 0; the lock state is
			// only refreshed when shown.
			_enabled = Player.GetMaxLevel() >= menuItem - MENU_ITEM.LEVEL_01;
			
			if (_enabled)
				_txt.font = fontEnabled;
			else		
				_txt.font = fontDisabled;
		}

	}
	
	/// <summary>
	/// Locked levels skip the base Update, so they never register a tap.
	/// </summary>
	override public  void Update ()
	{
		if (_enabled)
			base.Update();
	}
}
