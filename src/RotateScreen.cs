/*
 * Empty component with no fields or methods of its own.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class RotateScreen : MonoBehaviour
{
}
