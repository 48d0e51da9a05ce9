// A plain stand-in for the Unity engine (4.x API), not Unity: only the members that the scripts,
// the example and the tests call. The host (example/) drives it through Application.scenes,
// Application.Frame and Input.Press.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal virtual GameObject Go => (GameObject)this;
		public static implicit operator bool (Object o) => o != null && !o.Go.dead;
		// At the end of the frame, with the children.
		public static void Destroy (GameObject g) { if (g) Application.doomed.Add (g); }
		public static void DontDestroyOnLoad (Object o) { o.Go.keep = true; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> comps = new List<Component> ();
		internal bool dead, keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add (this);
		}

		internal bool Active => activeSelf && !dead && (transform.parent == null || transform.parent.gameObject.Active);
		internal bool Kept => keep || transform.parent != null && transform.parent.gameObject.Kept;
		public void SetActive (bool on) { activeSelf = on; Application.Wake (); }
		/// <summary>
		/// Only a plain name matches here, whereas Unity's Find also accepts a slash-separated
		/// path; this stub treats such a path as a literal name.
		/// </summary>
		public static GameObject Find (string name) => all.Find (g => g.Active && g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => all.Find (g => g.Active && g.tag == tag);
		public T GetComponent<T> () where T : Component => comps.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T { gameObject = this };
			comps.Add (c);
			Application.Wake ();
			return c;
		}

		public void SendMessage (string method, object value = null)
		{
			if (comps.OfType<MonoBehaviour> ().ToList ().Count (b => b.Call (method, value)) == 0)
				Debug.Log ("SendMessage " + method + " has no receiver!");
		}

		internal void Kill ()
		{
			dead = true;
			all.Remove (this);
			transform.parent = null;
			foreach (Transform child in transform.kids.ToArray ()) child.gameObject.Kill ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource> ();
		internal override GameObject Go => gameObject;
	}

	public class MonoBehaviour : Component
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool awake, started;
		public static void print (object message) { Debug.Log (message); }

		public void StartCoroutine (string method)
		{
			Application.Run (this, (IEnumerator)GetType ().GetMethod (method, Any).Invoke (this, null));
		}

		// The script's method of that name, if it has one; what it throws is logged, as in Unity.
		internal bool Call (string method, object value = null)
		{
			MethodInfo m = GetType ().GetMethod (method, Any);
			if (m != null) Application.Safe (() => m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value }));
			return m != null;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> kids = new List<Transform> ();
		Transform up;
		public Vector3 localPosition;
		public Quaternion rotation = new Quaternion { w = 1 };

		public Transform parent
		{
			get => up;
			set { up?.kids.Remove (this); up = value; value?.kids.Add (this); }
		}

		// A parent carries its children along; the rotation is the object's own.
		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale, so children of rotated parents land elsewhere here.
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}

		public Transform GetChild (int index) => kids[index];
		public Transform FindChild (string name) => kids.Find (k => k.gameObject.name == name);
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
	}

	/// <summary>
	/// Collider has no members here, unlike Unity's, which has bounds, enabled and more.
	/// </summary>
	public class Collider : Component { }
	public struct RaycastHit { }

	public class AudioSource : Component
	{
		public void Play () { Debug.Log (gameObject.name + " plays its sound"); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";

		public static Vector3 MoveTowards (Vector3 from, Vector3 to, float maxStep)
		{
			Vector3 d = to - from;
			float length = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z), f = maxStep / length;
			return length <= maxStep ? to : from + new Vector3 (d.x * f, d.y * f, d.z * f);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		Quaternion (N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		public override string ToString () => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";

		// A yaw about y, then a pitch about x, that turn forward (+z) toward the direction.
		public static Quaternion LookRotation (Vector3 f) => new Quaternion (N.Quaternion.CreateFromYawPitchRoll (
			(float)Math.Atan2 (f.x, f.z), -(float)Math.Atan2 (f.y, Math.Sqrt (f.x * f.x + f.z * f.z)), 0));

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) =>
			new Quaternion (N.Quaternion.Slerp (new N.Quaternion (a.x, a.y, a.z, a.w), new N.Quaternion (b.x, b.y, b.z, b.w), Math.Clamp (t, 0, 1)));
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s per frame scaled by timeScale, unlike Unity, which measures the real time
		/// of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
		internal static double now;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode? down;
		public static bool GetKeyDown (KeyCode key) => down == key;
		// The host's key press: the key is down during the next frame.
		public static void Press (KeyCode key) { down = key; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// A "key=value" line each in a plain text file of the working folder.
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		static PlayerPrefs ()
		{
			foreach (string[] p in (File.Exists (path) ? File.ReadAllLines (path) : new string[0]).Select (l => l.Split ('=', 2)))
				if (p.Length == 2) values[p[0]] = p[1];
		}

		public static int GetInt (string key, int defaultValue = 0) => int.TryParse (GetString (key), out int i) ? i : defaultValue;
		public static string GetString (string key) => values.GetValueOrDefault (key, "");
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static void SetString (string key, string value) { values[key] = value; Save (); }
		public static void DeleteAll () { values.Clear (); Save (); }
		/// <summary>
		/// Every Set and DeleteAll writes the file at once, whereas Unity writes PlayerPrefs to
		/// disk on Save or on quitting.
		/// </summary>
		static void Save () { File.WriteAllLines (path, values.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class Application
	{
		public static int loadedLevel, targetFrameRate;
		// The host's scene-loading hook: the scenes in build order, each with what builds it.
		public static (string name, Action build)[] scenes;
		static int next = -1;
		static bool loading;
		internal static List<GameObject> doomed = new List<GameObject> ();
		static List<(MonoBehaviour script, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)> ();

		// Carried out at the end of the frame.
		public static void LoadLevel (int index) { next = index; }
		public static void LoadLevel (string name) { next = Array.FindIndex (scenes, s => s.name == name); }
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL: " + url); }
		/// <summary>
		/// This only sends OnApplicationQuit to active scripts and returns, whereas a Unity player
		/// closes the application.
		/// </summary>
		public static void Quit () { Scripts ().ForEach (b => b.Call ("OnApplicationQuit")); }
		static List<MonoBehaviour> Scripts () => GameObject.all.Where (g => g.Active).SelectMany (g => g.comps.OfType<MonoBehaviour> ()).ToList ();

		// The host's frame step: Start before a script's first Update, Update, the coroutines whose
		// wait has passed, then the destroys and a scene load asked for.
		public static void Frame ()
		{
			foreach (MonoBehaviour b in Scripts ())
				if (!b.started) { b.started = true; b.Call ("Start"); }
			foreach (MonoBehaviour b in Scripts ())
				if (b.started) b.Call ("Update");
			Time.now += Time.deltaTime;
			var due = routines.FindAll (r => r.at <= Time.now);
			routines.RemoveAll (r => r.at <= Time.now);
			foreach (var r in due)
				if (r.script) Run (r.script, r.routine);
			Input.down = null;
			doomed.ForEach (g => g.Kill ());
			doomed.Clear ();
			if (next < 0) return;
			foreach (GameObject g in GameObject.all.ToArray ())
				if (!g.Kept) g.Kill ();
			loadedLevel = next;
			next = -1;
			Debug.Log ("Loaded scene " + loadedLevel + " " + scenes[loadedLevel].name);
			loading = true;
			scenes[loadedLevel].build ();
			loading = false;
			Wake ();
		}

		// Awake for the scripts of active objects; a scene's, once all of it is built.
		internal static void Wake ()
		{
			if (!loading)
				foreach (MonoBehaviour b in Scripts ())
					if (!b.awake) { b.awake = true; b.Call ("Awake"); }
		}

		internal static void Run (MonoBehaviour script, IEnumerator routine)
		{
			Safe (() => {
				if (routine.MoveNext ())
					routines.Add ((script, routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			});
		}

		internal static void Safe (Action action)
		{
			try { action (); }
			catch (Exception x)
			{
				Exception thrown = x.InnerException ?? x;
				Debug.Log (thrown.GetType ().Name + ": " + thrown.Message);
			}
		}
	}
}
