// Stand-in of the Unity 4 engine, not the engine itself: time, input, screen, application,
// PlayerPrefs and Resources as the game's scripts read them. The host sets the input state; each
// "down" and "up" holds for one frame, as in Unity.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum KeyCode { Escape, Space }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<string> keysDown = new HashSet<string>();
		internal static HashSet<string> keysUp = new HashSet<string>();
		internal static bool mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKeyDown(string name) {
			return keysDown.Contains(name.ToLower());
		}

		public static bool GetKeyDown(KeyCode key) {
			return GetKeyDown(key.ToString());
		}

		public static bool GetKeyUp(KeyCode key) {
			return keysUp.Contains(key.ToString().ToLower());
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseUp;
		}

		/// <summary>
		/// Touch 0 goes down where it is not yet down, else it moves there.
		/// </summary>
		public static void SetTouch(float x, float y) {
			Touch touch = new Touch { position = new Vector2(x, y), phase = touches.Count == 0 ? TouchPhase.Began : TouchPhase.Moved };
			if(touches.Count == 0)
				touches.Add(touch);
			else
				touches[0] = touch;
		}

		public static void LiftTouch() {
			if(touches.Count > 0)
				touches[0] = new Touch { position = touches[0].position, phase = TouchPhase.Ended };
		}

		public static void SetMouse(float x, float y, bool down, bool up) {
			mousePosition = new Vector3(x, y, 0);
			mouseDown = down;
			mouseUp = up;
		}

		public static void SetKey(string name, bool down) {
			(down ? keysDown : keysUp).Add(name.ToLower());
		}

		internal static void EndFrame() {
			keysDown.Clear();
			keysUp.Clear();
			mouseDown = mouseUp = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
		}

		internal static void Clear() {
			EndFrame();
			touches.Clear();
		}
	}

	public static class Application {
		public static RuntimePlatform platform { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The scene changes after the current frame; an unknown scene is reported and nothing changes.
		/// </summary>
		public static void LoadLevel(string name) {
			if(System.Array.IndexOf(Engine.scenes, name) < 0)
				System.Console.WriteLine("error: no scene " + name);
			else
				Engine.levelToLoad = name;
		}

		public static void LoadLevel(int index) {
			LoadLevel(index >= 0 && index < Engine.scenes.Length ? Engine.scenes[index] : index.ToString());
		}

		public static void OpenURL(string url) {
			System.Console.WriteLine("open: " + url);
		}
	}

	/// <summary>
	/// Kept in memory for the run; a missing key reads 0.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return values.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}
	}

	/// <summary>
	/// A placeholder asset of the asked type, named after its file in Resources/ beside the program;
	/// null where there is no such file.
	/// </summary>
	public static class Resources {
		public static Object Load(string path, System.Type systemTypeInstance) {
			string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
			if(!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
				return null;
			Object asset = (Object)System.Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}
}
