/*
 * Waits 5 seconds on the first run, or 0.1 seconds once the "of_approval_screen" preference is
 * "yes". It then records that preference and loads the menu scene.
 */
using System;
using System.Collections;
using UnityEngine;

[System.SerializableAttribute()]
public class ldr : MonoBehaviour
{
    private static int _updateCounter = -1;

    public virtual IEnumerator Start()
    {
        float waitTime = 0.1f;
        if ( PlayerPrefs.GetString("of_approval_screen", "no") != "yes" ) {
	        waitTime = 5.0f;
        }
        yield return new WaitForSeconds(waitTime);

        _LoadLevel();
    }    

    public static void _LoadLevel()
    {
        PlayerPrefs.SetString("of_approval_screen", "yes");
        Application.LoadLevel("menu");
    }
}
