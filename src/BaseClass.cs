using UnityEngine;

[System.Serializable]
public class BaseClass : MonoBehaviour {
}
