/*
 * A collectible counted through static totals shared by all sausages. Reset counts the objects
 * tagged sausage, re-enables them and turns them to y 0. A cat touching one collects it once,
 * turns it to y 180, plays its sound and reports the running total.
 */
using UnityEngine;

[System.Serializable]
public class SausageClass : MonoBehaviour {
    public static int onLevelCount;
    public static int collectedCount;
	public bool _canCollect = true;
    public static void Reset()
    {
        GameObject[] sausages = GameObject.FindGameObjectsWithTag("sausage");
        SausageClass sausage;
        collectedCount = 0;
        onLevelCount = sausages.Length;
        foreach (GameObject _sausage in sausages)
        {
            sausage = (SausageClass)_sausage.GetComponent(typeof(SausageClass));
            sausage._canCollect = true;
            Quaternion rot = _sausage.transform.rotation;
            Vector3 v = rot.eulerAngles;
            v.y = 0;
            rot.eulerAngles = v;
            _sausage.transform.rotation = rot;
        }
    }
	
    public virtual void OnTriggerEnter(Collider collider)
    {
        if (!_canCollect)
            return;

        var cat = (CatClass)collider.GetComponent(typeof(CatClass));

        // A cat may touch with a collider nested two levels below its CatClass.
        if (!cat && collider.transform.parent && collider.transform.parent.parent)
            cat = (CatClass)collider.transform.parent.parent.GetComponent(typeof(CatClass));

        if (cat)
            Collect(); 
    }

    public virtual void Collect(){
		_canCollect = false;
		
		Quaternion rot = transform.rotation;
        Vector3 v = rot.eulerAngles;
        v.y = 180;
        rot.eulerAngles = v;
        transform.rotation = rot;
		audio.Play();
        audio.volume = MusicSoundClass.GetSound();
		// Pre-increment, so the first pickup reports 1 of onLevelCount.
		AllLevelsClass.UpdateSausagesCount(++collectedCount, onLevelCount);
	}
}
