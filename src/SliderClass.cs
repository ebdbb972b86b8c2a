/*
 * Implements a horizontal touch slider that sets music or sound volume. Start reads the track's
 * screen rectangle and places the knob from the stored setting. Update claims the finger whose
 * touch begins on the track, follows it until it ends or is cancelled, and maps its x position to
 * a value from 0 to 1. That value moves the knob and goes to MusicSoundClass.
 */
using UnityEngine;

[System.Serializable]
public class SliderClass : MonoBehaviour
{
	public SLIDER_TYPE type;
	public GUITexture sl;
	int lastFingerId = -1;
	bool clickChecked;
	Rect sr;
	float value;
	
	virtual public void ResetFinger()
	{
		lastFingerId = -1;
	}
	
	virtual public void  Start ()
	{
		// The track rectangle is read once, so later screen changes do not update it.
		sr = guiTexture.GetScreenRect();

		float x = value*sr.width;

		Rect r = sl.pixelInset;
		r.x = x;
		sl.pixelInset = r;

		switch (type) {
		case SLIDER_TYPE.MUSIC:

			// The knob is placed relative to the track centre, so a setting of 0.5 gives x equal
			// to minus half the knob width, which centres it.
			float m = (MusicSoundClass.GetMusic() - 0.5f)*sr.width - sl.pixelInset.width/2;

			r = sl.pixelInset;
			r.x = m;
			sl.pixelInset = r;

			break;
		case SLIDER_TYPE.SOUND:		
			float s = (MusicSoundClass.GetSound() - 0.5f)*sr.width - sl.pixelInset.width/2;
	
			r = sl.pixelInset;
			r.x = s;
			sl.pixelInset = r;

			break;
		}

	}

	virtual public void  Update ()
	{
		int tc = iPhoneInput.touchCount;
	
		// With no touches at all, the claimed finger is released.
		if (tc == 0) ResetFinger();
		else
		{
			for(int i = 0; i < tc; i++)
			{
				iPhoneTouch touch = iPhoneInput.GetTouch(i);

				if (touch.phase == iPhoneTouchPhase.Began)
				{
					if (guiTexture.HitTest(touch.position))
						if (lastFingerId != touch.fingerId) lastFingerId = touch.fingerId;
				}
				
				if (lastFingerId == touch.fingerId) 
				{
					if (touch.phase == iPhoneTouchPhase.Ended || touch.phase == iPhoneTouchPhase.Canceled) ResetFinger();
					else
					{
						// Clamping means a touch left of the track gives 0 and one right of it
						// gives 1; for example, a touch halfway across gives 0.5.
						value = Mathf.Min(Mathf.Max((touch.position.x - sr.xMin)/sr.width, 0), 1);

						float x = (value - 0.5f)*sr.width - sl.pixelInset.width/2;
						
						Rect r = sl.pixelInset;
						r.x = x;
						sl.pixelInset = r;

						switch (type) {
						case SLIDER_TYPE.MUSIC:
							MusicSoundClass.SetMusic(value);
							break;
						case SLIDER_TYPE.SOUND:
							MusicSoundClass.SetSound(value);
							break;
						}
					}
						
				}
			}
			clickChecked = true;
		}
	}
}
