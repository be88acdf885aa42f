// Stand-in for the Unity engine, which cannot run here: plain objects, scripts, transforms and
// scenes, with no rendering and no real physics. Engine, at the end, is the host's handle on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}
		/// <summary>
		/// A GameObject and its children go at once here, and a component is only flagged, staying
		/// in its object's list; Unity waits until the end of the frame and removes the component.
		/// </summary>
		public static void Destroy (Object o) {
			if (o is GameObject g)
				g.Kill ();
			else
				o.destroyed = true;
		}
		/// <summary>
		/// Only a GameObject is accepted here, and a component throws InvalidCastException, unlike
		/// Unity, which keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) {
			((GameObject) o).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value) {
			activeSelf = value;
		}
		/// <summary>
		/// Awake and Start wait for the engine's next Wake here, unlike Unity, which calls Awake
		/// from AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
		// Calls the method, private or public, on each script of the object.
		public void SendMessage (string method, object arg = null) {
			foreach (var s in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Send (s, method, arg);
		}
		internal void Kill () {
			destroyed = true;
			Engine.objects.Remove (this);
			components.ForEach (c => c.destroyed = true);
			transform.children.ToList ().ForEach (c => c.gameObject.Kill ());
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public void Invoke (string method, float time) {
			Engine.invokes.Add ((this, method, Time.time + time));
		}
	}

	// World positions add up the parents' local positions; rotations are not composed.
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) {
			return children [index];
		}
		public Transform FindChild (string name) {
			return children.FirstOrDefault (c => c.gameObject.name == name);
		}
		public void Rotate (Vector3 eulerAngles) {
			localRotation = Quaternion.Euler (localRotation.eulerAngles + eulerAngles);
		}
		public void Rotate (float x, float y, float z) {
			Rotate (new Vector3 (x, y, z));
		}
		public void LookAt (Vector3 point) {
			var d = point - position;
			localRotation = Quaternion.Euler (new Vector3 (-Mathf.Atan2 (d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)), Mathf.Atan2 (d.x, d.z), 0));
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public float drag;
		public bool isKinematic;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play () {
			isPlaying = true;
		}
		public void Stop () {
			isPlaying = false;
		}
		public void Pause () {
			isPlaying = false;
		}
	}

	public class Animator : Component {
		public string state;
		public void Play (string stateName) {
			state = stateName;
			Console.WriteLine (gameObject.name + " plays " + stateName);
		}
		/// <summary>
		/// Does nothing here, unlike Unity, which resets the animator to its default state; state
		/// keeps the last name played.
		/// </summary>
		public void Rebind () {
		}
	}

	public enum NavMeshPathStatus { PathComplete, PathInvalid }

	// Walks straight toward its destination at its speed each frame unless stopped.
	public class NavMeshAgent : MonoBehaviour {
		public float speed = 3.5f;
		public NavMeshPathStatus pathStatus = NavMeshPathStatus.PathInvalid;
		Vector3 destination;
		bool stopped;
		public float remainingDistance {
			get { return pathStatus == NavMeshPathStatus.PathComplete ? (destination - transform.position).magnitude : Mathf.Infinity; }
		}
		public bool SetDestination (Vector3 target) {
			destination = target;
			pathStatus = NavMeshPathStatus.PathComplete;
			return true;
		}
		public void Stop () {
			stopped = true;
		}
		public void Resume () {
			stopped = false;
		}
		void Update () {
			float step = speed * Time.deltaTime, left = remainingDistance;
			if (!stopped && left != Mathf.Infinity)
				transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero { get { return new Vector3 (); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}
		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Holds Euler angles in degrees, each kept between 0 and 360.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (Vector3 e) {
			return new Quaternion { eulerAngles = new Vector3 ((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360) };
		}
		public override string ToString () {
			return eulerAngles.ToString ();
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Floor (float f) {
			return MathF.Floor (f);
		}
		// In degrees.
		public static float Atan2 (float y, float x) {
			return MathF.Atan2 (y, x) * 180 / MathF.PI;
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.1 second a frame here, unlike Unity, where it varies from frame to frame.
		/// </summary>
		public static float deltaTime = 0.1f;
		public static float time;
	}

	public enum KeyCode { C, O, P, R }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains (key);
		}
		public static bool GetKeyUp (KeyCode key) {
			// True in the same frame as GetKeyDown here, unlike Unity, which reports the release
			// in a later frame.
			return Engine.keys.Contains (key);
		}
	}

	public static class PlayerPrefs {
		public static int GetInt (string key, int defaultValue = 0) {
			return Engine.prefs.TryGetValue (key, out int value) ? value : defaultValue;
		}
		public static void SetInt (string key, int value) {
			Engine.prefs [key] = value;
		}
		public static void DeleteAll () {
			Engine.prefs.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.level; } }
		public static string loadedLevelName { get { return Engine.scenes [Engine.level].name; } }
		public static void LoadLevel (int index) {
			Engine.pending = index;
		}
		/// <summary>
		/// A name not in the scene list sets -1 here, so nothing loads; Unity logs an error
		/// instead.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.pending = Engine.scenes.FindIndex (s => s.name == name);
		}
		public static void OpenURL (string url) {
			Console.WriteLine ("Open URL " + url);
		}
		public static void CaptureScreenshot (string filename, int superSize) {
			Console.WriteLine ("Screenshot " + filename + " at " + superSize + "x");
		}
		public static void Quit () {
			Console.WriteLine ("Quit");
			Engine.quit = true;
		}
	}

	// The host's handle on the stand-in: the build's scenes, the frame loop and the saved state.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int> ();
		public static bool quit;
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static int level, pending = -1;

		// Forgets every object, scene, invoke and saved value.
		public static void Reset () {
			objects.ToList ().ForEach (o => o.Kill ());
			scenes.Clear ();
			invokes.Clear ();
			prefs.Clear ();
			Time.time = 0;
			quit = false;
			pending = -1;
		}
		public static void AddScene (string name, Action build) {
			scenes.Add ((name, build));
		}
		// Every object not kept goes, the scene's builder runs, and its scripts wake and start.
		public static void LoadScene (int index) {
			pending = -1;
			objects.Where (o => !o.kept && o.transform.parent == null).ToList ().ForEach (o => o.Kill ());
			level = index;
			Console.WriteLine ("Loaded " + scenes [index].name + " (" + index + ")");
			scenes [index].build ();
			Wake ();
		}
		// One frame with these keys pressed and released; a scene asked for loads at its end.
		public static void Frame (params KeyCode[] pressed) {
			keys = new HashSet<KeyCode> (pressed);
			Time.time += Time.deltaTime;
			Wake ();
			Scripts ().ForEach (s => Send (s, "Update", null));
			foreach (var i in invokes.Where (i => i.time <= Time.time + 0.01f).ToList ()) {
				invokes.Remove (i);
				Send (i.script, i.method, null);
			}
			keys.Clear ();
			if (pending >= 0)
				LoadScene (pending);
		}
		static List<MonoBehaviour> Scripts () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}
		static void Wake () {
			Scripts ().Where (s => !s.awoken).ToList ().ForEach (s => { s.awoken = true; Send (s, "Awake", null); });
			Scripts ().Where (s => !s.started).ToList ().ForEach (s => { s.started = true; Send (s, "Start", null); });
		}
		// An exception thrown by the script is printed and the frame goes on.
		internal static void Send (MonoBehaviour script, string method, object arg) {
			var m = script ? script.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault (x => x.Name == method) : null;
			try {
				m?.Invoke (script, m.GetParameters ().Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
