/*
 * On start, loads the scene named by static loadLevel, which defaults to "menu".
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class LoaderClass : MonoBehaviour
{
    public static String loadLevel = "menu";
    private static int _updateCounter = -1;

    public virtual void Start()
    {
        Application.LoadLevel(loadLevel);
    }
}
