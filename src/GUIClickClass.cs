/*
 * Reports taps on this object's GUIElement. IsClick hit-tests touches that began this frame and
 * caches the answer, so later calls in the same frame skip the scan, and LateUpdate clears that
 * cache for the next frame.
 */
using UnityEngine;
[System.Serializable]
public class GUIClickClass : MonoBehaviour  {

	virtual public  void OnEnable ()
	{
		ResetFinger();
	}
	
	
	[HideInInspector]
	public GUIElement gui;
	
	virtual public  void Start ()
	{
		if (!gui)
			gui = GetComponent(typeof(GUIElement))as GUIElement;
	}
	
	
private static GUIClickClass[] allGUIClicks;
	private static bool enumeratedGUIClicks;
	
	
	virtual public  void Update ()
	{
		if (!enumeratedGUIClicks)
		{
			// Filled once for all instances, on the first Update of any of them; objects created
			// later are not added.
			allGUIClicks = (GUIClickClass[])FindObjectsOfType(typeof(GUIClickClass));
			enumeratedGUIClicks = true;
		}
	}
	
	private int lastFingerId=-10;
	
	
	private bool clickFlag;
	private bool clickChecked;
	
	private bool resetFingerIdFlag;
	
	virtual public  void ResetFinger ()
	{
		lastFingerId = -10;
		resetFingerIdFlag =false;
		clickChecked = false;

	}
	
	virtual public  void LateUpdate ()
	{

		clickFlag = false;
		clickChecked = false;
		if (resetFingerIdFlag)
			ResetFinger();
		
	}
	
	virtual public  bool IsClick ()
	{
		// An inactive object never reports a click and drops its cached result.
		if (!this.gameObject.active)
		{
			clickChecked = false;
			return false;
		}

			
		if (!clickChecked)
		{
			clickFlag = false;
			
		int touchCount = Input.touchCount;
		for(int i = 0; i<touchCount; i++)
		{
			Touch touch = Input.GetTouch(i); 
			
			if(touch.phase == TouchPhase.Began )
			{
				
				if (gui.HitTest(touch.position))
				{
					clickFlag = true;
				}	
			}		
		}
		
		clickChecked = true;
		}
		return clickFlag;
	}
	
	
	
	virtual public int GetLastFingerId ()
	{
		return lastFingerId;
	}
}
