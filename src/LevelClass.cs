/*
 * Starts and tears down a level. Reset(true, …) activates the level hierarchy, records each
 * dynamic-tagged object's position and rotation, and resets the cats, camera follower and finish.
 * Reset(false, …) deactivates the hierarchy and puts the recorded objects back. Pause, Resume and
 * both Reset paths work through the global Time.timeScale.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public class LevelClass : MonoBehaviour
{
    public HintClass[] hints;
    private CatsControlClass _cats;
    private GameObject _backGround;
    private GameObject[] _dynamicObjects;
    private Vector3[] _dynamicObjectsPosition;
    private Quaternion[] _dynamicObjectsRotation;
    //-------------------------------------------------

    public virtual CatsControlClass GetCats()
    {
        return _cats;
    }

    public virtual void Reset(bool isStart, bool force)
    {
        if (isStart)
        {
            Active.SetRecursive(gameObject, true, force);

            // The tag search comes after activation because FindGameObjectsWithTag only returns
            // active objects; the three arrays share indices.
            _dynamicObjects = GameObject.FindGameObjectsWithTag("dynamic");            
            int count = _dynamicObjects.Length;
            _dynamicObjectsPosition = new Vector3[count];
            _dynamicObjectsRotation = new Quaternion[count];
            for (int index = 0; index < count; index++)
            {
                _dynamicObjectsPosition[index] = _dynamicObjects[index].transform.position;
                _dynamicObjectsRotation[index] = _dynamicObjects[index].transform.rotation;
                var rigidbodyClass = (RigidbodyClass)_dynamicObjects[index].GetComponent(typeof(RigidbodyClass));
                if (rigidbodyClass)
                    rigidbodyClass.Reset();
            }
            var catsObject = GameObject.FindWithTag("cats");
            if (catsObject)
            {
                _cats = (CatsControlClass)catsObject.GetComponent(typeof(CatsControlClass));
                // The cats' Reset is a coroutine, so it must be started rather than called to run.
                _cats.StartCoroutine_Auto(_cats.Reset());
            }
            else
                _cats = null;

            _backGround = GameObject.FindWithTag("back_ground");
            var followCat = (FollowCat)Camera.main.GetComponent(typeof(FollowCat));
            if (followCat)
            {
                followCat.cats = _cats;
                // The background goes into a static so FollowCat.Reset can use it for its parallax
                // borders.
                FollowCat.backGround = _backGround;
            }

            var finish = (FinishClass)UnityEngine.Object.FindObjectOfType(typeof(FinishClass));
            finish.Reset();
        }
        else
        {
            Active.SetRecursive(gameObject, false, force);
            // Stays null if the level was never started, so a stop without a start only
            // deactivates.
            if (_dynamicObjects != null)
            {
                int count = _dynamicObjects.Length;
                for (int index = 0; index < count; index++)
                {
                    _dynamicObjects[index].transform.position = _dynamicObjectsPosition[index];
                    _dynamicObjects[index].transform.rotation = _dynamicObjectsRotation[index];
                    var body = _dynamicObjects[index].rigidbody;
                    // Only non-kinematic bodies get their velocity cleared, so restored objects do
                    // not keep moving or spinning from before.
                    if (body && !body.isKinematic)
                    {
                        body.velocity = Vector3.zero;
                        body.angularVelocity = Vector3.zero;
                    }
                    var door = (DoorClass)_dynamicObjects[index].GetComponent(typeof(DoorClass));
                    if (door)
                        door.Reset();
                }
            }            
        }
        // Both paths end at normal speed, undoing any earlier Pause.
        Time.timeScale = 1.0f;
    }

    public virtual void Pause()
    {
        Time.timeScale = 0;
    }

    public virtual void Resume()
    {
        Time.timeScale = 1.0f;
    }
}
