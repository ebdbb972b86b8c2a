/*
 * Completes the level when three cats stand inside this trigger. Enter and exit events set flags
 * indexed by each cat's type, and Update requires the LITTLE, MIDDLE and BIG flags plus ground
 * contact on the first three entries of the cats array.
 */
using UnityEngine;

[System.Serializable]
public class FinishClass : MonoBehaviour {
	CatsControlClass _catsControlClass;
	public FinishClass (){
		
	}
		
	/// <summary>
	/// One flag per CAT_TYPE, sized 4; it stays null until Reset runs, and events are ignored while
	/// it is null.
	/// </summary>
	bool[] catsOnFinsh;
	
	public virtual void  Reset (){
		catsOnFinsh = new bool[4];
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (!other)
			return;
		// A cat may touch with a collider nested two levels below its CatClass, so the grandparent
		// is checked too.
		CatClass cat = (CatClass)other.GetComponent(typeof(CatClass)); // in the case we get collider, and do posible error 
		
		if (!cat && other.transform.parent && other.transform.parent.parent)
			cat = (CatClass)other.transform.parent.parent.GetComponent(typeof(CatClass));
		if (cat && catsOnFinsh != null)
			catsOnFinsh[(int)cat.type] = true;
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		if (!other)
			return;
		CatClass cat = (CatClass)other.GetComponent(typeof(CatClass));// in the case we get collider, and do posible error
		if (!cat && other.transform.parent && other.transform.parent.parent)
			cat = (CatClass)other.transform.parent.parent.GetComponent(typeof(CatClass));
		if (cat && catsOnFinsh != null)
			catsOnFinsh[(int)cat.type] = false;
	}
	
	public virtual void  Update (){
		if (!_catsControlClass )
			_catsControlClass = (CatsControlClass)FindObjectOfType(typeof(CatsControlClass));
		if (catsOnFinsh != null && catsOnFinsh[(int)CAT_TYPE.LITTLE] && catsOnFinsh[(int)CAT_TYPE.MIDDLE] && catsOnFinsh[(int)CAT_TYPE.BIG] && _catsControlClass && _catsControlClass.cats[0].downCollider && _catsControlClass.cats[1].downCollider && _catsControlClass.cats[2].downCollider){
			// Nulling the flags makes completion fire only once.
			catsOnFinsh = null;
			AllLevelsClass.LevelComplete();
		}
	}
}
