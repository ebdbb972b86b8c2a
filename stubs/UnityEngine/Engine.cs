// Stand-in of the engine: the world, its frame loop and messages, scene loading, time and saved
// preferences. The example plays the engine's part through Engine: it fills the scene table, runs
// the frames and feeds the touches, keys and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedStep = 0.02f;
		public static float frameTime = 1 / 60f;
		/// <summary>The scene table in build order; Reset leaves it.</summary>
		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static TextWriter output = System.Console.Out;
		/// <summary>Every printed line since Reset, and how many of them were errors.</summary>
		public static readonly List<string> lines = new List<string>();
		public static int errors;
		/// <summary>Sounds started (clip and volume) since the example last took them.</summary>
		public static readonly List<string> sounds = new List<string>();
		public static bool quit;
		public static readonly List<Touch> touches = new List<Touch>();
		/// <summary>Keys down this frame; cleared after it.</summary>
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<AudioSource, string>> played = new List<KeyValuePair<AudioSource, string>>();
		internal static bool loading;
		static readonly List<Contact> contacts = new List<Contact>();
		static string pendingLevel;
		static float fixedTimeLeft;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		class Contact { public GameObject a, b; public Vector3 normal; public bool trigger, entered, ending; }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		/// <summary>Makes the world anew (the old objects count as destroyed): time 0, no input, preferences read from prefsPath.</summary>
		public static void Reset(string prefsPath)
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.Clear(); toDestroy.Clear(); routines.Clear(); contacts.Clear();
			lines.Clear(); sounds.Clear(); played.Clear(); touches.Clear(); keys.Clear();
			errors = 0; quit = false; pendingLevel = null; fixedTimeLeft = 0; acceleration = Vector3.zero;
			Time.time = Time.fixedTime = Time.deltaTime = 0; Time.timeScale = 1;
			Screen.width = 1024; Screen.height = 768;
			iPhoneKeyboard.current = null;
			GUI.drawn.Clear();
			PlayerPrefs.Use(prefsPath);
		}

		public static void Log(string line)
		{
			lines.Add(line);
			output.WriteLine(line);
		}

		static void Error(Exception e)
		{
			errors++;
			Log("ERROR " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Builds the named scene now, as the first scene of a run.</summary>
		public static void Start(string scene) { Load(scene, false); }

		public static void Frame()
		{
			float scaled = frameTime * Time.timeScale;
			Time.deltaTime = scaled;
			Time.time += scaled;
			foreach (var mb in Behaviours())
				if (mb.awoken && !mb.started && mb.gameObject.active && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
			fixedTimeLeft += scaled;
			while (Time.timeScale > 0 && fixedTimeLeft >= fixedStep - 1e-5f)
			{
				fixedTimeLeft -= fixedStep;
				Time.fixedTime += fixedStep;
				Time.deltaTime = fixedStep;
				Broadcast("FixedUpdate");
				foreach (var body in Objects.Where(o => o.active).Select(o => o.rigidbody).Where(b => b && !b.isKinematic))
					body.transform.position += body.velocity * fixedStep;
				foreach (var c in contacts.ToList())
					if (!c.ending || !c.entered) Touch(c, c.entered ? "Stay" : "Enter");
				foreach (var c in contacts.Where(c => c.ending).ToList())
				{
					contacts.Remove(c);
					Touch(c, "Exit");
				}
			}
			Time.deltaTime = scaled;
			Broadcast("Update");
			foreach (var routine in routines.ToList())
				if (!routine.done && routine.owner.gameObject.active && Time.time >= routine.resumeTime) Step(routine);
			routines.RemoveAll(r => r.done);
			Broadcast("LateUpdate");
			GUI.drawn.Clear();
			foreach (var mb in Behaviours())
				if (mb.gameObject.active && !mb.destroyed) { GUI.Begin(); Send(mb, "OnGUI"); }
			keys.Clear();
			foreach (var obj in toDestroy.ToList()) Remove(obj);
			toDestroy.Clear();
			if (pendingLevel != null)
			{
				var level = pendingLevel;
				pendingLevel = null;
				Load(level, true);
			}
			sounds.AddRange(played.Select(p => p.Value + " " + p.Key.volume.ToString("0.##")));
			played.Clear();
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		static void Load(string name, bool sendLoaded)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Log("Level '" + name + "' (-1) couldn't be loaded because it is not in the scene table");
				return;
			}
			foreach (var go in Objects.Where(o => !o.transform.parent && !o.keep).ToList()) Remove(go);
			Application.loadedLevelName = name;
			int first = objects.Count;
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (var go in objects.Skip(first).ToList()) Wake(go, false);
			if (sendLoaded) Broadcast("OnLevelWasLoaded", index);
		}

		static void Remove(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) Remove(child.gameObject);
				foreach (var c in go.components) c.destroyed = true;
				go.destroyed = true;
				if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				contacts.RemoveAll(c => c.a == go || c.b == go);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			routines.RemoveAll(r => !r.owner);
		}

		/// <summary>Awake on a behaviour's first activation, OnEnable on each.</summary>
		internal static void Wake(GameObject go, bool withChildren)
		{
			if (go.active)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Enable(mb);
			if (withChildren)
				foreach (Transform child in go.transform) Wake(child.gameObject, true);
		}

		internal static void Enable(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.gameObject.active && !mb.destroyed) Send(mb, "OnEnable");
		}

		internal static IEnumerable<Component> Find(Type type)
		{
			return Objects.Where(o => o.active).SelectMany(o => o.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList();
		}

		static List<MonoBehaviour> Behaviours() { return Find(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList(); }

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (; type != typeof(Object); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void Broadcast(string message, params object[] args)
		{
			foreach (var mb in Behaviours())
				if (mb.gameObject.active && !mb.destroyed) Send(mb, message, args);
		}

		/// <summary>Calls the message by name on the most derived class, public or not; a method with no parameters takes it too.</summary>
		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			var key = (mb.GetType(), message, args.Length);
			if (!methods.TryGetValue(key, out var method))
			{
				for (var type = mb.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == message && (m.GetParameters().Length == args.Length || m.GetParameters().Length == 0))
						.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				var result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine) mb.StartCoroutine_Auto(routine);
			}
			catch (TargetInvocationException e) { Error(e.InnerException); }
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				c.resumeTime = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
			}
			catch (Exception e) { c.done = true; Error(e); }
		}

		/// <summary>
		/// Holds a contact (or a trigger overlap) between a and b from the next physics step: Enter, then
		/// Stay each step; normal is the one a gets, b gets its opposite.
		/// </summary>
		public static void Hold(GameObject a, GameObject b, Vector3 normal, bool trigger)
		{
			contacts.Add(new Contact { a = a, b = b, normal = normal, trigger = trigger });
		}

		/// <summary>Exit comes at the next physics step, after that step's Stay messages.</summary>
		public static void Release(GameObject a, GameObject b)
		{
			foreach (var c in contacts.Where(c => c.a == a && c.b == b || c.a == b && c.b == a)) c.ending = true;
		}

		static void Touch(Contact c, string stage)
		{
			c.entered = true;
			var message = (c.trigger ? "OnTrigger" : "OnCollision") + stage;
			Tell(c.a, c.b, c.normal, c.trigger, message);
			Tell(c.b, c.a, -c.normal, c.trigger, message);
		}

		/// <summary>The collider's object and the object of its rigidbody (itself or a parent) both hear it.</summary>
		static void Tell(GameObject self, GameObject other, Vector3 normal, bool trigger, string message)
		{
			if (!self.active || self.destroyed || !other.active || other.destroyed) return;
			var otherCollider = other.GetComponent<Collider>();
			object arg = otherCollider;
			if (!trigger)
			{
				var body = Collision.Body(other);
				arg = new Collision {
					collider = otherCollider, rigidbody = body, gameObject = body ? body.gameObject : other,
					contacts = new[] { new ContactPoint {
						normal = normal, point = (self.transform.position + other.transform.position) / 2,
						thisCollider = self.GetComponent<Collider>(), otherCollider = otherCollider } } };
			}
			var own = Collision.Body(self);
			foreach (var go in own && own.gameObject != self ? new[] { self, own.gameObject } : new[] { self })
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed) Send(mb, message, arg);
		}
	}

	public static class Time
	{
		/// <summary>
		/// In this stub Time.time stays at the frame's time while FixedUpdate runs. Unity returns
		/// fixedTime from inside FixedUpdate.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s and read-only in this stub. Unity lets scripts set fixedDeltaTime, whose
		/// default is 0.02 s.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.fixedStep; } }
		public static float timeScale = 1;
	}

	public static class Application
	{
		/// <summary>
		/// Always false in this stub. Unity returns true when the game runs inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads at the end of the frame: what DontDestroyOnLoad did not keep goes, then OnLevelWasLoaded(build index).</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain settable fields here, 1024 by 768 until changed. In Unity, Screen.width
		/// and height are read-only and report the real display size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	/// <summary>Kept in a plain file (one "key, type, value" line each), written at each change.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Use(string file)
		{
			path = file;
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var parts = line.Split('\t');
				if (parts.Length < 3) continue;
				var text = Regex.Unescape(parts[2]);
				values[Regex.Unescape(parts[0])] = parts[1] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
					: parts[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		/// <summary>
		/// This stub rewrites the whole file on every set, so changes reach disk at once. Unity
		/// keeps them in memory until PlayerPrefs.Save or quitting.
		/// </summary>
		static void Set(string key, object value)
		{
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => Escape(p.Key) + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
	}
}
