// A stand-in for the Unity engine, which can't run here: game objects, components, coroutines and
// the host loop, with only what the game's scripts, Gun, AS_Bullet and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool gone => destroyed;

		/// <summary>
		/// Only a GameObject can be cloned here, and only its components are copied, shallowly;
		/// Unity's Instantiate also copies the object's children.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var from = original as GameObject;
			var clone = new GameObject (from.name + "(Clone)") { tag = from.tag, activeSelf = from.activeSelf };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in from.components.Skip (1))
				clone.Add (c.Copy ());
			return clone as T;
		}

		/// <summary>
		/// The object is marked at once and counts as gone immediately, unlike Unity, which
		/// destroys it after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
		}

		public static implicit operator bool (Object obj) => obj != null && !obj.gone;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool gone => destroyed || gameObject.gone;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.components.FirstOrDefault (type.IsInstanceOfType);
		internal Component Copy () => (Component)MemberwiseClone ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) => Host.Step (new Host.Routine { owner = this, body = routine });
		public static void print (object message) => Debug.Log (message);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Add (new Transform ());
			Host.objects.Add (this);
		}

		public Transform transform => (Transform)components [0];
		public bool active => activeSelf;
		public bool activeInHierarchy => activeSelf && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal override bool gone => destroyed || transform.parent != null && transform.parent.gameObject.gone;

		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new () => (T)Add (new T ());
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		internal Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			Host.Call (c, "Awake");
			return c;
		}

		/// <summary>
		/// A method that no component has is skipped silently, unlike Unity, which by default logs
		/// an error when nothing receives the message.
		/// </summary>
		public void SendMessage (string method, object value = null)
		{
			foreach (var c in components.ToList ())
				Host.Call (c, method, value);
		}

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Host.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a plain field, so a child's position does not move with its parent, unlike
		/// Unity's world position.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		internal Transform parent;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation.eulerAngles = new Vector3 ((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360);
		}
		public int childCount => children.Count;

		public Transform GetChild (int index) => children [index];

		public void SetParent (Transform p)
		{
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public void Rotate (float x, float y, float z) => eulerAngles = new Vector3 (eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);

		public void LookAt (Transform target)
		{
			var d = target.position - position;
			double deg = 180 / Math.PI;
			eulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * deg), (float)(Math.Atan2 (d.x, d.z) * deg), 0);
		}
	}

	/// <summary>
	/// The engine's part that is not a Unity class: the scene's objects, frames, clicks and scene
	/// loads, with the scene builder that the example hands in.
	/// </summary>
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public double until;
			public int frame;
		}

		public static Action<string> builder;
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject> ();
		public static readonly List<string> boxes = new List<string> ();
		public static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();
		internal static readonly List<string> scenes = new List<string> ();
		internal static string pending;
		static List<Routine> routines = new List<Routine> ();
		static int frame;

		public static void Load (string name)
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects = new List<GameObject> ();
			routines.Clear ();
			pending = null;
			if (!scenes.Contains (name))
				scenes.Add (name);
			Application.loadedLevelName = name;
			builder (name);
		}

		/// <summary>Runs one frame; true when it ended by loading a scene.</summary>
		public static bool Frame (float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (var b in Live ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in Live ())
				Call (b, "Update");
			foreach (var r in routines.OrderBy (r => r.until).ToList ())
				if (r.frame != frame && !(r.wait is WaitForEndOfFrame) && Time.now >= r.until - 1e-6)
					Step (r);
			boxes.Clear ();
			foreach (var b in Live ())
				Call (b, "OnGUI");
			foreach (var r in routines.ToList ())
				if (r.wait is WaitForEndOfFrame)
					Step (r);
			if (pending == null)
				return false;
			Load (pending);
			return true;
		}

		public static GameObject Find (string name) => objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		/// <summary>Sends a click to the object.</summary>
		public static void Click (GameObject go)
		{
			var handler = go.GetComponent<EventSystems.IPointerClickHandler> ();
			Run (() => {
				if (handler != null)
					handler.OnPointerClick (new EventSystems.PointerEventData ());
				else
					go.GetComponent<UI.Button> ()?.onClick.Invoke ();
			});
		}

		static List<MonoBehaviour> Live () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();

		internal static void Step (Routine r)
		{
			routines.Remove (r);
			if (!r.owner.gameObject.activeInHierarchy)
				return;
			bool more = false;
			Run (() => more = r.body.MoveNext ());
			if (!more)
				return;
			r.wait = r.body.Current;
			r.until = Time.now + (r.wait is WaitForSeconds w ? w.seconds : 0);
			r.frame = frame;
			routines.Add (r);
		}

		internal static void Call (object target, string method, object arg = null)
		{
			var m = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == (arg == null ? 0 : 1));
			if (m == null)
				return;
			var p = m.GetParameters ();
			Run (() => m.Invoke (target, p.Length == 0 ? null : new [] { p [0].ParameterType.IsInstanceOfType (arg) ? arg : Convert.ChangeType (arg, p [0].ParameterType) }));
		}

		// Like the engine, a script's exception is logged and the game goes on.
		static void Run (Action a)
		{
			try {
				a ();
			} catch (Exception e) {
				Debug.Log ((e is TargetInvocationException ? e.InnerException : e).ToString ());
			}
		}
	}
}
