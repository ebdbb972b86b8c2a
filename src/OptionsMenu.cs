/*
 * Declares an empty serializable class with no fields or methods.
 */
using UnityEngine;

[System.Serializable]
public class OptionsMenu
{
}
