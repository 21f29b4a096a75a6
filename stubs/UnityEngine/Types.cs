// A stand-in for the Unity engine, which can't run here: values, time, preferences, the
// application, sound, GUI and the Android bridge, with only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>Holds a rotation as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color green => new Color { g = 1, a = 1 };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Mathf
	{
		public static int FloorToInt (float f) => (int)Math.Floor (f);

		public static float SmoothStep (float from, float to, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class GUI
	{
		/// <summary>Kept for the frame, so that the example's look shows it.</summary>
		public static void Box (Rect r, string text) => Host.boxes.Add (r.x + "," + r.y + " " + r.width + "x" + r.height + " \"" + text + "\"");
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		/// <summary>
		/// The arguments are ignored and no pixels are held, unlike Unity, which allocates a
		/// texture of that size.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class CharacterController : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>
		/// Nothing is played: both calls print the clip name, and Play here behaves as PlayOneShot,
		/// whereas in Unity Play restarts the source's own clip.
		/// </summary>
		public void Play () => PlayOneShot (clip);
		public void PlayOneShot (AudioClip c) => Debug.Log ("plays " + c.name);
	}

	public class Collision
	{
		public GameObject gameObject { get; }

		public Collision (GameObject other) => gameObject = other;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame
	{
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue = 0) => Host.prefs.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0f) => Host.prefs.TryGetValue (key, out var v) && v is float f ? f : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Host.prefs.TryGetValue (key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt (string key, int value) => Host.prefs [key] = value;
		public static void SetFloat (string key, float value) => Host.prefs [key] = value;
		public static void SetString (string key, string value) => Host.prefs [key] = value;
		public static void DeleteAll () => Host.prefs.Clear ();
	}

	public static class Application
	{
		/// <summary>Unity reads it from the player settings; here the example sets it.</summary>
		public static string identifier = "";
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// The index is the order in which scenes were first loaded in this run, unlike Unity,
		/// where it is the scene's build index.
		/// </summary>
		public static int loadedLevel => Host.scenes.IndexOf (loadedLevelName);

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (string name) => Host.pending = name;
		public static void LoadLevel (int index) => Host.pending = Host.scenes [index];
		public static void OpenURL (string url) => Debug.Log ("open " + url);
		public static void Quit () => Host.quit = true;
	}

	/// <summary>A device stand-in: records the calls made on it.</summary>
	public class AndroidJavaObject
	{
		protected readonly string className;
		readonly List<string> calls = new List<string> ();

		public AndroidJavaObject (string className, params object[] args) => this.className = className;

		/// <summary>
		/// The type's default is returned without calling Java, unlike Unity, which calls the Java
		/// method.
		/// </summary>
		public T Call<T> (string method, params object[] args)
		{
			calls.Add (method + "(" + string.Join (", ", args) + ")");
			return default;
		}

		public void Call (string method, params object[] args)
		{
			if (method == "startActivity")
				Debug.Log ("startActivity " + args [0] + ": " + string.Join (" ", ((AndroidJavaObject)args [0]).calls));
			Call<object> (method, args);
		}

		public override string ToString () => className;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}

		/// <summary>A string field gives its qualified name; any other an object of that name.</summary>
		public T GetStatic<T> (string field) => (T)(typeof (T) == typeof (string) ? (object)(className + "." + field) : new AndroidJavaObject (className + "." + field));
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene () => new Scene { name = Application.loadedLevelName };
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}

	public class PointerEventData
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
	}

	public class RawImage : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action> ();

			public void AddListener (Action call) => listeners.Add (call);

			public void Invoke ()
			{
				foreach (var l in listeners)
					l ();
			}
		}
	}
}
