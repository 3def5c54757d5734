// Stand-in for the game engine (a host program, not rebuilt): only what the scripts and the
// example call. A scene is a list of objects; a frame calls Awake, Start once, then Update on
// the components of its active objects; a scene load takes effect after the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		internal bool awoken, started;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		public static void print(object message) { Debug.Log(message); }
		public static void Destroy(Component component) { component.gameObject.components.Remove(component); }
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();
		public GameObject gameObject { get { return this; } }

		// As in the engine, a new object belongs to the loaded scene.
		public GameObject(string name) { this.name = name; Engine.objects.Add(this); }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public class Transform { public Vector3 position; }
	public class Canvas : Component { }
	public class Sprite { public string name; }

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public static class AudioListener { public static bool pause; }
	public static class Time { public static float timeScale = 1, deltaTime; public static int frameCount; }
	public enum KeyCode { Escape }

	public static class Input {
		internal static List<KeyCode> down = new List<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	// Saved in memory; a missing key, or one saved as the other kind, gives 0 or "".
	public static class PlayerPrefs {
		public static SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
		public static int GetInt(string key) { object v; return saved.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return saved.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void SetString(string key, string value) { saved[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName = "";
		// No browser here: the address is printed.
		public static void OpenURL(string url) { Debug.Log("Opening " + url); }
	}

	public static class Mathf { public static int CeilToInt(float f) { return (int)Math.Ceiling(f); } }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	// The engine's own part, driven by the host.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		// Builds the named scene's objects.
		public static Action<string> build;
		internal static string next;

		public static void Load(string name) {
			objects.Clear();
			Application.loadedLevelName = name;
			build(name);
		}

		public static void Press(KeyCode key) { Input.down.Add(key); }

		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.frameCount++;
			foreach (var c in Active()) if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			foreach (var c in Active()) if (!c.started) { c.started = true; Send(c, "Start"); }
			foreach (var c in Active()) Send(c, "Update");
			Input.down.Clear();
			if (next != null) { var name = next; next = null; Load(name); }
		}

		// The components of the active objects, as they stand now.
		static List<Component> Active() { return objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList(); }

		// Calls the script's own method of that name, unless the script was destroyed meanwhile.
		static void Send(Component c, string message) {
			var method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && c.gameObject.components.Contains(c)) method.Invoke(c, null);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
	public class Image : Component { public Sprite sprite; }
	public class Button : Component { public Image image { get { return GetComponent<Image>(); } } }
	public class Toggle : Component { public bool isOn; }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string name) { Engine.next = name; }
	}
}
