using UnityEngine;
[System.Serializable]
public class GUIStatisticClass : MonoBehaviour  {
	virtual public void Main(){}
}
