// Stand-in for Unity's engine (UnityEngine): saved values, the application, logging and the components the scripts hold.
// There is no renderer, sound or device here: a screenshot is an empty placeholder file, a sound is only marked as playing.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	// Kept in memory, as Unity keeps them until the player saves.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	// platform and isEditor are set by the host; the address opened and the quit are kept for a caller to read.
	public static class Application {
		public static RuntimePlatform platform;
		public static bool isEditor;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "SpinningBall");
		public static string openedURL;
		public static bool quit;

		public static void OpenURL(string url) => openedURL = url;
		public static void Quit() => quit = true;
	}

	public static class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class ScreenCapture {
		/// <summary>
		/// superSize is ignored here; Unity multiplies the resolution by it.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new byte[0]);
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	// A circle.
	public class Collider2D : Component {
		public bool isTrigger;
		/// <summary>
		/// Every collider here is a circle of radius 0.5; Unity's Collider2D is only the base of
		/// its shaped colliders.
		/// </summary>
		public float radius = 0.5f;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	// No JVM here: every call is kept with its arguments, so that a caller can read back what was asked of the phone.
	public class AndroidJavaObject {
		public static readonly List<(AndroidJavaObject target, string method, object[] args)> calls = new List<(AndroidJavaObject, string, object[])>();
		public readonly string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) => calls.Add((this, methodName, args));

		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return this is T self ? self : default(T);
		}

		// A static field answers its own name, or an object of that name.
		public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));

		// A static call answers a new object of this class, made by that call.
		public T CallStatic<T>(string methodName, params object[] args) {
			AndroidJavaObject made = new AndroidJavaObject(className);
			made.Call(methodName, args);
			return (T)(object)made;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}

// Stand-in for Unity Ads: always ready; an ad is only logged.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() => true;
		public static void Show() => Debug.Log("Advertisement: an ad would show here");
	}
}
