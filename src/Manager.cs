/*
 * A persistent object that survives scene loads, switches to the menu scene on start and logs each
 * loaded scene's name.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class Manager : MonoBehaviour
{
    private static string[] _scenes = new string[]{"Manager", "menu", "game"};
    private static SCENE _currentSceneId = SCENE.MANAGER;

    public virtual void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        ChangeScene(SCENE.MENU);
    }

    private static void ChangeScene(SCENE sceneId)
    {
        // Asking for the current scene does nothing, so no reload happens.
        if (sceneId == _currentSceneId)
            return;
        _currentSceneId = sceneId;
        Application.LoadLevel(_scenes[(int)_currentSceneId]);        
    }

    public virtual void OnLevelWasLoaded(int sceneId)
    {
        print("load " + Application.loadedLevelName);
    }
}
