// Stand-in for the Unity engine (UnityEngine): time, input, settings, resources, camera, GUI and the
// plain sound, particle and renderer components, only what Stupid Zombies and its example host call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, timeScale = 1;
		/// <summary>
		/// Always timeScale divided by 60, a fixed step of sixty frames a second, unlike Unity,
		/// which measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool mouseDown, mouseUp, mouseHeld;
		public static Vector3 mousePosition;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost when the process ends, unlike Unity, which saves
		/// them to disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }

		// the host's part: a prefab leaves the scene and is kept under its path
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
			foreach (Transform t in ((GameObject)asset).GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.asset = true;
				Engine.objects.Remove(t.gameObject);
			}
		}
	}

	public static class Application
	{
		public static string dataPath = Path.Combine(Environment.CurrentDirectory, "Assets");
		public static List<string> openedURLs = new List<string>();
		public static Action<string> loader;
		internal static string pending;
		public static void LoadLevel(string name) { pending = name; }

		/// <summary>
		/// Only logs and records the link, unlike Unity, which opens it in a browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			openedURLs.Add(url);
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Returns the first Camera found, unlike Unity, which returns the one tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.All<Camera>().Find(c => true); } }

		public Ray ScreenPointToRay(Vector3 pixel)
		{
			Vector3 at = transform.position;
			at.x += (pixel.x * 2 / Screen.width - 1) * orthographicSize * Screen.width / Screen.height;
			at.y += (pixel.y * 2 / Screen.height - 1) * orthographicSize;
			return new Ray(at, Vector3.forward);
		}
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static List<string> drawn = new List<string>(), clicks = new List<string>();
		public static Dictionary<string, string> typed = new Dictionary<string, string>();
		internal static string lastLabel;

		public static Rect Window(int id, Rect rect, WindowFunction function, string title)
		{
			drawn.Add("window " + title);
			function(id);
			return rect;
		}

		/// <summary>
		/// Empty in this stub, so windows cannot be dragged, unlike in Unity.
		/// </summary>
		public static void DragWindow(Rect rect) { }
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			GUI.drawn.Add("label " + text);
			GUI.lastLabel = text;
		}

		public static bool Button(string text)
		{
			GUI.drawn.Add("button " + text);
			return GUI.clicks.Remove(text);
		}

		public static string TextField(string text, int maxLength)
		{
			string typed;
			if (GUI.lastLabel != null && GUI.typed.Remove(GUI.lastLabel, out typed))
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			GUI.drawn.Add("field " + GUI.lastLabel + " = " + text);
			return text;
		}

		public static bool Toggle(bool value, string text)
		{
			value ^= GUI.clicks.Remove(text);
			GUI.drawn.Add("toggle " + text + " = " + value);
			return value;
		}

		public static void Space(float pixels) { }
		public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options) { return position; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static List<string> drawn = new List<string>();
		public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add("line " + from + " " + to); }
		public static void DrawWireSphere(Vector3 centre, float radius) { drawn.Add("sphere " + centre + " " + radius); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}
}
