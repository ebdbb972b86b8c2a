/*
 * A trigger zone: a cat entering, through its own collider or one nested two levels below it,
 * restarts the level; any other rigidbody is deactivated with its children unless catOnly is set.
 */
using UnityEngine;

[System.Serializable]
public class DeadZoneClass : MonoBehaviour {
	public bool catOnly = false;
	LevelLogicClass levelLogic;
	public virtual void  Start (){
		levelLogic = (LevelLogicClass)FindObjectOfType(typeof(LevelLogicClass));
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (!other)
			return;
		CatClass cat = (CatClass)other.GetComponent(typeof(CatClass));

		if (!cat && other.transform.parent && other.transform.parent.parent)
			cat = (CatClass)other.transform.parent.parent.GetComponent(typeof(CatClass));
		
		if (cat){
			AllLevelsClass.RestartLevel();
		}else if (!catOnly && other.rigidbody && other)
			Active.SetRecursive(other.gameObject, false);
	}
		
}
