/*
 * Moves the camera horizontally after the active cat, keeping the view inside the tagged border
 * objects, and slides a background in proportion to the camera's position. Reset computes the
 * static borders; Update reads them each frame, so until Reset runs they are all zero and the
 * camera is clamped to x = 0.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class FollowCat : MonoBehaviour
{
    public CatsControlClass cats;
    public static GameObject backGround;
    private float _speed;
    public static float leftBorder;
    public static float rightBorder;
    public static float leftBackBorder;
    public static float rightBackBorder;
    //---------------------------------------------------

    public static void Reset()
    {
        var cameraScale = Camera.main.orthographicSize * Camera.main.aspect;
        // Adding the camera half-width keeps the view edge, not its centre, 0.05 units inside the
        // border.
        leftBorder = GameObject.FindWithTag("left_border").transform.position.x + 0.05f + cameraScale;
        rightBorder = GameObject.FindWithTag("right_border").transform.position.x - 0.05f - cameraScale;
        if (backGround)
        {
            var backGroundScale = backGround.transform.localScale.x;
            leftBackBorder = leftBorder + backGroundScale / 2 - cameraScale;
            rightBackBorder = rightBorder - backGroundScale / 2 + cameraScale;
        }
        else
            leftBackBorder = rightBackBorder = 0;
        print(leftBorder + ";" + rightBorder);
    }

    public virtual void Update()
    {
        //follow cat
        if (cats && cats.activeCat())
        {
            _speed = cats.activeCat().transform.position.x / 1.2f - transform.position.x;
            Vector3 position = transform.position;
            // A step proportional to the remaining distance eases the camera toward cat x / 1.2
            // instead of snapping to it.
            position.x += _speed * Time.deltaTime * 4;
            transform.position = position;
            Vector3 clampedPosition = transform.position;
            clampedPosition.x = Mathf.Min(Mathf.Max(clampedPosition.x, leftBorder), rightBorder);
            transform.position = clampedPosition;
        }

        if (backGround)
        {
            Vector3 backPosition = backGround.transform.position;
            // Linear map: the camera at leftBorder puts the background at leftBackBorder, at
            // rightBorder at rightBackBorder, and halfway gives the midpoint.
            backPosition.x = (transform.position.x - leftBorder) / (rightBorder - leftBorder) * (rightBackBorder - leftBackBorder) + leftBackBorder;
            backGround.transform.position = backPosition;
        }
    }
}
