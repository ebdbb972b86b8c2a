/*
 * Adapts a menu laid out for a 1024×768 screen to the current resolution. On Awake it walks every
 * descendant of this object, but not the object itself. Each one is scaled by screen height over
 * 768 and can optionally have its viewport x moved to match the real aspect ratio. GUIText objects
 * are only moved, never scaled.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class ResizeMenu : MonoBehaviour
{
    public bool changePosition;

    public ResizeMenu()
    {
        changePosition = true;
    }

    private static Rect RectScale(Rect rect, float value)
    {
        return new Rect(rect.x * value, rect.y * value, rect.width * value, rect.height * value);
    }

    public static float GetScaleFactor()
    {
        // Height alone sets the scale: 1536 pixels high gives 2, and 768 gives 1.
        return Screen.height / 768.0f;
    }

    private static void ScaleElement(GameObject go)
    {
        ScaleElement(go, true);
    }

    /// <summary>
    /// The checks are exclusive in the order below, so an object with both a level button and a GUI
    /// texture only has the button scaled.
    /// </summary>
    private static void ScaleElement(GameObject go, bool changePositionFlag)
    {
        LevelButtonClass levelButton = (LevelButtonClass)go.GetComponent(typeof(LevelButtonClass));
        if (levelButton)
        {
            levelButton.size = levelButton.size * GetScaleFactor();
            levelButton.corr = levelButton.corr * GetScaleFactor();
            if (changePositionFlag)
            {
                Vector3 buttonPosition = go.transform.position;
                // Keeps the distance from the screen centre in reference pixels scaled by height:
                // at 1366×768, x = 1.0 becomes 0.5 × 1024 / 1366 + 0.5 ≈ 0.875, while at 1024×768
                // nothing moves.
                buttonPosition.x = (buttonPosition.x - 0.5f) * (1024 * Screen.height) / (Screen.width * 768) + 0.5f;
                go.transform.position = buttonPosition;
            }
        }
        else
        {
            var rotatableItem = (RotatableGuiItem)go.GetComponent(typeof(RotatableGuiItem));
            if (rotatableItem)
            {
                rotatableItem.size = rotatableItem.size * GetScaleFactor();
                if (changePositionFlag)
                {
                    Vector3 itemPosition = go.transform.position;
                    itemPosition.x = (itemPosition.x - 0.5f) * (1024 * Screen.height) / (Screen.width * 768) + 0.5f;
                    go.transform.position = itemPosition;
                }
            }
            else
            {
                var guiTexture = go.guiTexture;
                if (guiTexture)
                {
                    guiTexture.pixelInset = RectScale(guiTexture.pixelInset, GetScaleFactor());
                    if (changePositionFlag)
                    {
                        Vector3 texturePosition = go.transform.position;
                        texturePosition.x = (texturePosition.x - 0.5f) * (1024 * Screen.height) / (Screen.width * 768) + 0.5f;
                        go.transform.position = texturePosition;
                    }
                }
                else
                {
                    var guiText = go.guiText;
                    if (guiText)
                    {
                        if (changePositionFlag)
                        {
                            Vector3 textPosition = go.transform.position;
                            textPosition.x = (textPosition.x - 0.5f) * (1024 * Screen.height) / (Screen.width * 768) + 0.5f;
                            go.transform.position = textPosition;
                        }
                    }
                }
            }
        }
    }

    private static void ScaleRecursive(GameObject go, bool changePositionFlag)
    {
        ScaleElement(go, changePositionFlag);
        foreach (Transform child in go.transform)
            ScaleRecursive(child.gameObject, changePositionFlag);
    }

    /// <summary>
    /// Running in Awake scales sizes before RotatableGuiItem.Start builds its rectangle from them.
    /// Scaling multiplies, so running it twice on the same objects would compound.
    /// </summary>
    public virtual void Awake()
    {
        foreach (Transform child in transform)
            ScaleRecursive(child.gameObject, changePosition);
    }
}
