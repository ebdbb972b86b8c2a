/*
 * Routes player input to whichever cat is selected. The selection is a static CAT_TYPE shared by
 * all instances and mapped onto the cats array. ActivateCat changes it and clears isUnderControl
 * on every cat, while the GUI update is retried in LateUpdate until it succeeds. Update also moves
 * the split between the left and right touch zones to the active cat's screen position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CatsControlClass : LeftRightJumpClass {
	public CatClass[] cats;
	static CAT_TYPE activeCatType = CAT_TYPE.DEFAULT;
	CAT_TYPE changeGUICatType = CAT_TYPE.DEFAULT;
	public virtual void Start (){
	}
	public virtual CatClass activeCat(){
		// CAT_TYPE values start at LITTLE for the first entry of cats.
		int ind =  activeCatType - CAT_TYPE.LITTLE;
		if (ind >= 0)
			return cats[ind];
		
		return null;
	}
	 
	public override void  MoveLeft ( float value  ){
		activeCat().MoveLeft (value);
	}
	public override void  MoveRight ( float value  ){
		activeCat().MoveRight (value);
	}
	public override void  Jump (){
		activeCat().Jump ();
	}
	
	public override void  Update (){
		if (!activeCat()){
			AllLevelsClass.GetMenu().SelectCat(CAT_TYPE.LITTLE, false);
			base.ResetJoystick ();
			return;
		}
		// cur_pos is the cat's offset from the camera centre divided by the view half-width, so
		// -1..1 across the screen; 0.5*cur_pos+0.5 maps it to 0..1, e.g. a centred cat splits the
		// zones at 0.5.
		float cur_pos = (activeCat().transform.position.x - Camera.main.transform.position.x)/ (Camera.main.orthographicSize*Camera.main.aspect);
		rightZoneMinX = leftZoneMaxX = 0.5f * cur_pos + 0.5f;
		// Frames of 0.1 s or longer skip input handling.
		if (Time.deltaTime >= 0.1f){
			return;
		}
		base.Update();
			
	}
	public virtual bool  ActivateCat ( CAT_TYPE cat, bool playSound ){
        print("acc");
		bool _activeCatChanged = activeCatType != cat;
		if (_activeCatChanged){
			activeCatType = cat;
			changeGUICatType = cat;
			foreach(CatClass c in cats){
				c.isUnderControl = false;
			}
			if (playSound)
			activeCat().PlayCheck ();
		}

		return _activeCatChanged;
	}
	public virtual void  LateUpdate (){
		if (changeGUICatType != CAT_TYPE.DEFAULT){
			if (GUICatSelectClass.SelectCat (changeGUICatType))
				changeGUICatType = CAT_TYPE.DEFAULT;
		}
	}
 	/// <summary>
 	/// Clears the selection, waits 0.05 s, then resets every cat; as an IEnumerator it only runs
 	/// when started as a coroutine.
 	/// </summary>
 	public virtual IEnumerator  Reset (){
        activeCatType = CAT_TYPE.DEFAULT;
		yield return new WaitForSeconds(0.05f);
		foreach(CatClass cat in cats){
			cat.Reset ();
		}
	}
}
