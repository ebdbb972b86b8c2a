using UnityEngine;
[System.Serializable]
public class LevelLogicClass : MonoBehaviour  {
	virtual public void Main(){}
}
