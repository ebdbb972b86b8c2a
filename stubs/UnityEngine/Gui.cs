// Stand-in of the engine: GUI elements with screen rects, the immediate GUI (what it draws is
// recorded for the example to print), the camera, and blank art: textures, fonts, materials, sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public virtual Rect GetScreenRect() { return new Rect(); }
	}

	/// <summary>Its screen rect is its position (a viewport fraction) times the screen size plus its pixelInset.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override Rect GetScreenRect()
		{
			var p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	/// <summary>Anchored at its upper left corner; each character is 10 px wide and each line 20 px high.</summary>
	public class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public override Rect GetScreenRect()
		{
			var p = transform.position;
			var rows = text.Split('\n');
			return new Rect(p.x * Screen.width, p.y * Screen.height - 20 * rows.Length, 10 * rows.Max(r => r.Length), 20 * rows.Length);
		}
	}

	public class GUIDraw
	{
		public string kind, content;
		public Rect rect;
		public float angle, scale;
		public override string ToString()
		{
			return kind + " " + content + " " + rect + (angle != 0 ? " rotated " + angle.ToString("0.#") : "") + (scale != 1 ? " scaled " + scale.ToString("0.###") : "");
		}
	}

	/// <summary>GUI space has y down from the top; touches are turned into it.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static Color contentColor = new Color(1, 1, 1);
		/// <summary>What the last frame's OnGUI calls drew.</summary>
		public static readonly List<GUIDraw> drawn = new List<GUIDraw>();

		/// <summary>Each OnGUI call starts from the identity matrix and white content.</summary>
		internal static void Begin() { matrix = Matrix4x4.identity; contentColor = new Color(1, 1, 1); }

		static void Record(string kind, string content, Rect rect)
		{
			drawn.Add(new GUIDraw { kind = kind, content = content, rect = rect, angle = matrix.angle, scale = matrix.scale });
		}

		static IEnumerable<Touch> TouchesIn(Rect rect)
		{
			return Engine.touches.Where(t => rect.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}

		public static void DrawTexture(Rect position, Texture image) { Record("texture", image ? image.name : "none", position); }
		public static void Label(Rect position, string text) { Record("label", text, position); }

		/// <summary>A touch that begins inside flips it.</summary>
		public static bool Toggle(Rect position, bool value, string text)
		{
			Record("toggle", (value ? "[x] " : "[ ] ") + text, position);
			return TouchesIn(position).Any(t => t.phase == TouchPhase.Began) ? !value : value;
		}

		/// <summary>A touch inside takes the value under it, kept within top..bottom - size.</summary>
		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			Record("scrollbar", value.ToString("0.##") + " of " + topValue + ".." + bottomValue, position);
			foreach (var t in TouchesIn(position).Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled))
				value = topValue + (Screen.height - t.position.y - position.y) / position.height * (bottomValue - topValue);
			return Mathf.Max(topValue, Mathf.Min(value, bottomValue - size));
		}
	}

	public static class GUIUtility
	{
		static Matrix4x4 About(Vector2 pivot, Matrix4x4 m)
		{
			var to = new Matrix4x4 { m00 = 1, m11 = 1, m03 = pivot.x, m13 = pivot.y };
			var back = new Matrix4x4 { m00 = 1, m11 = 1, m03 = -pivot.x, m13 = -pivot.y };
			return to * m * back * GUI.matrix;
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			float a = angle * Mathf.Deg2Rad;
			GUI.matrix = About(pivotPoint, new Matrix4x4 { m00 = Mathf.Cos(a), m01 = -Mathf.Sin(a), m10 = Mathf.Sin(a), m11 = Mathf.Cos(a) });
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			GUI.matrix = About(pivotPoint, new Matrix4x4 { m00 = scale.x, m11 = scale.y });
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c); }
		}
	}

	/// <summary>Blank art: a name and a size.</summary>
	public class Texture : Object
	{
		public int width, height;
		public Texture(string name, int width, int height) { this.name = name; this.width = width; this.height = height; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name, int width, int height) : base(name, width, height) { }
	}

	public class Font : Object
	{
		public Material material = new Material();
		public Font(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		/// <summary>Only "_MainTex" is known.</summary>
		public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Each play is recorded in Engine.sounds with its clip and the volume the source has when the frame ends.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, isPlaying, isPaused;
		public void Play()
		{
			isPlaying = true; isPaused = false;
			Engine.played.Add(new KeyValuePair<AudioSource, string>(this, clip ? clip.name : "none"));
		}
		public void Stop() { isPlaying = isPaused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
	}
}
