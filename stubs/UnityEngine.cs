// Stand-in for the Unity engine: only the members that the scripts in src/ call, plus Engine, the
// few calls with which the start plays Unity's part (scenes, frames, keys, clicks). Nothing is
// drawn and no sound device is driven; sounds, URLs and quitting print one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Prints only x and y, with one decimal, unlike Unity, whose Vector3.ToString includes z.
		/// </summary>
		public override string ToString () { return "(" + x.ToString ("0.#") + ", " + y.ToString ("0.#") + ")"; }
	}

	public struct Quaternion { public static Quaternion identity { get { return new Quaternion (); } } }

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public override string ToString () { return "(" + r + ", " + g + ", " + b + ", " + a.ToString ("0.##") + ")"; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Clamp01 (float f) { return Math.Clamp (f, 0, 1); }
	}

	public static class Random
	{
		static System.Random r = new System.Random ();
		public static int Range (int min, int max) { return max <= min ? min : r.Next (min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time, realtimeSinceStartup;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode? down;
		public static bool GetKeyDown (KeyCode k) { return down == k; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static bool HasKey (string k) { return ints.ContainsKey (k); }
		/// <summary>
		/// Only ints are kept, and only in memory, unlike Unity's PlayerPrefs, which keeps them on
		/// the device between runs; a missing key gives 0, as in Unity.
		/// </summary>
		public static int GetInt (string k) { int v; return ints.TryGetValue (k, out v) ? v : 0; }
		public static void SetInt (string k, int v) { ints [k] = v; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public struct Resolution { public int width, height; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int sleepTimeout;
		/// <summary>
		/// Always 720 by 1280 here, unlike Unity, which reports the real display.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 720, height = 1280 }; } }
	}

	public static class Application
	{
		public static void OpenURL (string url) { Console.WriteLine ("open URL: " + url); }
		public static void Quit () { Console.WriteLine ("quit"); Engine.Quit = true; }
	}

	public class Object
	{
		public string name;
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned, and its children are not copied, unlike Unity,
			// which clones any Object and a GameObject's whole hierarchy; components are copied
			// field by field.
			GameObject g = (GameObject)original, c = new GameObject (g.name + "(Clone)");
			c.tag = g.tag;
			c.components.Clear ();
			foreach (Component k in g.components) {
				Component n = (Component)k.MemberwiseClone ();
				n.gameObject = c;
				c.components.Add (n);
			}
			c.transform.parent = null;
			c.transform.position = position;
			foreach (MonoBehaviour m in c.GetComponents<MonoBehaviour> ())
				Engine.Awake (m);
			return c;
		}
		public static void Destroy (Object o) { Engine.destroyed.Add ((GameObject)o); }
		public static T[] FindObjectsOfType<T> () { return Engine.objects.SelectMany (g => g.GetComponents<T> ()).ToArray (); }
	}

	public class TextAsset : Object { public string text; }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public static class Resources
	{
		public static Object Load (string path)
		{
			// A missing file throws here, unlike Unity, where Resources.Load gives null; the
			// result is always a TextAsset read from a Resources folder beside the program.
			return new TextAsset { name = path, text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt")) };
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public GameObject (string name)
		{
			this.name = name;
			components.Add (new RectTransform { gameObject = this });
			Engine.objects.Add (this);
		}
		public Transform transform { get { return (Transform)components [0]; } }
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			if (c is MonoBehaviour && !Engine.building)
				Engine.Awake (c as MonoBehaviour);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (g => g.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where (g => g.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public new string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public IEnumerator GetEnumerator () { return Engine.objects.Select (g => g.transform).Where (t => t.parent == this).GetEnumerator (); }
		public void Translate (Vector3 v) { localPosition = localPosition + v; }
		public void SetParent (Transform p, bool worldPositionStays = true)
		{
			Vector3 w = position;
			parent = p;
			if (worldPositionStays)
				position = w;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return new Vector2 (localPosition.x, localPosition.y); } }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour { internal bool started; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play () { Console.WriteLine ("sound: " + clip.name); }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 size; }
	public class Canvas : Behaviour { }

	/// <summary>The host's part: scenes built in code, frames at a fixed step, keys and clicks.</summary>
	public static class Engine
	{
		public const float Step = 1 / 60f;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static bool Quit;
		internal static List<GameObject> objects = new List<GameObject> (), destroyed = new List<GameObject> ();
		internal static bool building;
		internal static string nextScene;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>Takes a built object out of the scene, so that it serves only as a prefab.</summary>
		public static GameObject Prefab (GameObject g) { objects.Remove (g); return g; }

		public static void Load (string scene)
		{
			Console.WriteLine ("scene: " + scene);
			objects.Clear ();
			touching.Clear ();
			building = true;
			Scenes [scene] ();
			building = false;
			foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour> ())
				Awake (m);
			Starts ();
		}

		/// <summary>Start on each behaviour that has not had it, before its first Update.</summary>
		static MonoBehaviour[] Starts ()
		{
			MonoBehaviour[] all = Object.FindObjectsOfType<MonoBehaviour> ();
			foreach (MonoBehaviour m in all.Where (m => !m.started && m.enabled)) {
				m.started = true;
				Send (m, "Start");
			}
			return all;
		}

		internal static void Awake (MonoBehaviour m) { Send (m, "Awake"); }

		static void Send (MonoBehaviour m, string message, params object[] args)
		{
			MethodInfo f = m.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null && f.GetParameters ().Length == args.Length)
				f.Invoke (m, args);
		}

		public static void Frame ()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Step;
			MonoBehaviour[] all = Starts ();
			if (Time.timeScale > 0)
				Triggers ();
			foreach (MonoBehaviour m in all.Where (m => m.enabled))
				Send (m, "Update");
			objects.RemoveAll (destroyed.Contains);
			destroyed.Clear ();
			Input.down = null;
			if (nextScene != null) {
				string s = nextScene;
				nextScene = null;
				Load (s);
			}
		}

		static void Triggers ()
		{
			BoxCollider2D[] cs = Object.FindObjectsOfType<BoxCollider2D> ();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++) {
					Vector3 a = cs [i].transform.position, b = cs [j].transform.position;
					// Any two overlapping boxes get OnTriggerEnter2D once until they part, with
					// scale ignored and no Rigidbody2D or isTrigger needed, unlike Unity, which
					// needs a Rigidbody2D on one of them and isTrigger set; no OnTriggerExit2D is
					// sent.
					bool over = Math.Abs (a.x - b.x) * 2 < cs [i].size.x + cs [j].size.x && Math.Abs (a.y - b.y) * 2 < cs [i].size.y + cs [j].size.y;
					if (over && touching.Add ((cs [i], cs [j]))) {
						foreach (MonoBehaviour m in cs [i].GetComponents<MonoBehaviour> ())
							Send (m, "OnTriggerEnter2D", cs [j]);
						foreach (MonoBehaviour m in cs [j].GetComponents<MonoBehaviour> ())
							Send (m, "OnTriggerEnter2D", cs [i]);
					} else if (!over)
						touching.Remove ((cs [i], cs [j]));
				}
		}

		public static void Wait (float seconds)
		{
			for (float t = 0; t < seconds - Step / 2; t += Step)
				Frame ();
		}

		public static void Press (KeyCode k)
		{
			Input.down = k;
			Frame ();
		}

		/// <summary>Presses a button as a tap would, then runs one frame; gives why it did nothing, or null.</summary>
		public static string Click (string name)
		{
			GameObject g = GameObject.Find (name);
			UI.Button b = g == null ? null : g.GetComponent<UI.Button> ();
			if (b == null)
				return "no button " + name;
			string why = b.Blocked ();
			if (why != null)
				return name + ": " + why;
			EventSystems.EventSystem.current.currentSelectedGameObject = g;
			b.onClick ();
			Frame ();
			return null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public Action onClick;
		public Image image { get { return GetComponent<Image> (); } }

		/// <summary>As in Unity, a tap does nothing on a disabled button, an image that is no
		/// raycast target, or a disabled canvas.</summary>
		public string Blocked ()
		{
			if (!enabled)
				return "button disabled";
			if (image != null && !image.raycastTarget)
				return "image is no raycast target";
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<Canvas> () != null && !t.GetComponent<Canvas> ().enabled)
					return "canvas " + t.name + " disabled";
			return null;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string name) { Engine.nextScene = name; }
	}
}

namespace UnityEngine.SocialPlatforms { }
