/*
 * Empty component that GUIClass and GUILevelTimeClass locate by type.
 */
using UnityEngine;
[System.Serializable]
public class LevelLogicClass : MonoBehaviour  {
}
