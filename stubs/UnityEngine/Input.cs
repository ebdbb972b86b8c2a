// Stand-in of the engine: touches, keys, tilt and the on-screen keyboard, all set by the example
// through Engine; Input and iPhoneInput see the same touches.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }
	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen }
	public enum iPhoneKeyboardType { Default, ASCIICapable }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public struct iPhoneTouch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public iPhoneTouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		/// <summary>A key by its name, as "escape" or "8".</summary>
		public static bool GetKeyDown(string name)
		{
			return System.Enum.TryParse(name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name, true, out KeyCode key) && GetKey(key);
		}
	}

	public static class iPhoneInput
	{
		public static int touchCount { get { return Input.touchCount; } }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		public static iPhoneTouch GetTouch(int index)
		{
			var t = Engine.touches[index];
			return new iPhoneTouch { fingerId = t.fingerId, position = t.position, deltaPosition = t.deltaPosition, phase = (iPhoneTouchPhase)t.phase };
		}
	}

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
	}

	/// <summary>Open until the example types into it (Finish) or cancels it.</summary>
	public class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft;
		/// <summary>The keyboard last opened.</summary>
		public static iPhoneKeyboard current;
		public string text;
		public bool done;
		public bool active = true;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			return current = new iPhoneKeyboard { text = text };
		}

		public void Finish(string typed) { text = typed; done = true; active = false; }
		public void Cancel() { active = false; }
	}
}
