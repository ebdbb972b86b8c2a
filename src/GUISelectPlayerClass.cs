/*
 * Picks or creates the player profile kept in PlayerPrefs as a semicolon-joined name list plus an
 * active index. Slot 0 is a fixed new-player entry whose selection opens the on-screen keyboard; a
 * typed name is put at the front of the stored list and becomes slot 1. All state is static, so
 * GUIClass can cycle players without an instance.
 */
using UnityEngine;
using System;
[System.Serializable]
public class GUISelectPlayerClass : GUIElementClass  {
	
	private static iPhoneKeyboard _keyboard;
	private static GUIText _txt;
	
	static string _newPlayer = "New Player";
	private static string[] _playersName;
	private static int _activePlayer;
	
	static void GetPlayersName(){
		// Example: stored "Ann;" gives "New Player;Ann;", which splits into three entries, the
		// last one empty from the trailing separator.
		string newPlayer = _newPlayer+";"+PlayerPrefs.GetString("PlayersName",String.Empty);
		_playersName =newPlayer.Split(";"[0]);
		_activePlayer = PlayerPrefs.GetInt("ActivePlayer",0);
	}
	
	override public  void Reset ()
	{
		_txt = GetComponent(typeof(GUIText))as GUIText;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		
		GetPlayersName();
		
		SelectPlayer(_activePlayer,false);
		return;
	}
	
	override public  void OnEnable ()
	{
		SelectPlayer();
	}
	
	static void  AddNewPlayer ( string name  )
	{
		PlayerPrefs.SetString("PlayersName",name + ";" +  PlayerPrefs.GetString("PlayersName",String.Empty));
		// The new name sits first in the stored list, so it lands at index 1 after the fixed
		// entry.
		_activePlayer = 1;		
		PlayerPrefs.SetInt("ActivePlayer",_activePlayer);
		GetPlayersName();
		SelectPlayer();
	}
	
	
	
	static void SelectPlayer ( )
	{
		SelectPlayer(_activePlayer);
	}
	
	static void  SelectPlayer ( int id )
	{
		SelectPlayer(id,true);
	}
	
	static  void  SelectPlayer ( int id , bool _canKeyboard)
	{
		_keyboard = null;
		_activePlayer = id;
		_txt.text =_playersName[_activePlayer];

		if (_activePlayer==0){
			if (_canKeyboard)
			_keyboard = iPhoneKeyboard.Open(String.Empty,iPhoneKeyboardType.ASCIICapable,false,false,false,false,"Type Player Name:");
		}
		else{
			PlayerPrefs.SetInt("ActivePlayer",id);
		}
	}
	
	static public void NextPlayer (){
		// Length-2 is the index of the last real name, so the empty tail entry is never selected.
		if (_activePlayer<_playersName.Length-2)
			SelectPlayer(_activePlayer+1);
	}
	
	static public  void PrevPlayer (){
		if (_activePlayer>0)
			SelectPlayer(_activePlayer-1);
	}
	
	override public void  Update (){
				
		if (_keyboard != null)
		{
			if (_keyboard.done&&_keyboard.text!=String.Empty)
			{
				AddNewPlayer(_keyboard.text);
			}
			else
				if (!_keyboard.active)
			{

				// More than two entries means a saved name exists; otherwise slot 0 is chosen
				// again, which reopens the keyboard.
				if (_playersName.Length>2)
					SelectPlayer(1);
				else
					SelectPlayer(0);
			}
		}
	}	
	
	static public void HardReset (){
		PlayerPrefs.SetString("PlayersName",String.Empty);
		PlayerPrefs.SetInt("ActivePlayer",0);
		PlayerPrefs.SetInt("iMaxLevel",0);
	}	
	
	static public bool CanStart ()
	{
		return _activePlayer >0;
	}	
	
	
	
	
}
