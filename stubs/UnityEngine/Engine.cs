// Stand-in of the Unity 4 engine, not the engine itself: scene objects, components and the script
// life cycle (Awake, Start, Update, invokes, coroutines, scene loads), driven frame by frame by the
// console host. Only what the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		public static void Destroy(Object obj) {
			GameObject gameObject = obj as GameObject;
			if(gameObject != null)
				gameObject.Remove();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component component in components)
				if(component is T)
					return (T)component;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Finds active objects only, as Unity does.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		internal void Remove() {
			destroyed = true;
			Engine.objects.Remove(this);
			foreach(Transform child in transform.children.ToArray())
				child.gameObject.Remove();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Calls the method after the given seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time) {
			Engine.pending.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
		}

		public bool IsInvoking(string methodName) {
			return Engine.pending.Exists(p => p.owner == this && p.method == methodName);
		}

		/// <summary>
		/// Runs the routine up to its first yield now; yield null resumes it next frame and
		/// WaitForSeconds after that much scaled time.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(new Engine.Pending { owner = this, routine = routine });
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's own part that the host drives: the scene table, the frame step and the scene load.
	/// </summary>
	public static class Engine {
		internal class Pending {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> pending = new List<Pending>();
		internal static string[] scenes;
		internal static string levelToLoad;
		static System.Action<string> build;
		static int frame;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// A new run: empty PlayerPrefs and input, normal time, and the first scene of the table loaded.
		/// </summary>
		public static void Start(string[] sceneTable, System.Action<string> sceneBuilder, RuntimePlatform platform) {
			scenes = sceneTable;
			build = sceneBuilder;
			Application.platform = platform;
			PlayerPrefs.values.Clear();
			Input.Clear();
			Time.timeScale = 1;
			Load(scenes[0]);
		}

		/// <summary>
		/// One frame: Awake and Start where due, the frame's input events (OnMouseDown,
		/// OnCollisionEnter) as the host hands them in, Update, then due invokes and coroutines, and
		/// last a scene load that a script asked for.
		/// </summary>
		public static void Step(float frameTime, System.Action events = null) {
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Wake();
			foreach(Behaviour behaviour in Behaviours())
				if(!behaviour.started && behaviour.enabled && Live(behaviour)) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			if(events != null)
				events();
			foreach(Behaviour behaviour in Behaviours())
				if(behaviour.started && behaviour.enabled && Live(behaviour))
					Call(behaviour, "Update");
			foreach(Pending p in pending.ToArray()) {
				if(p.owner.gameObject.destroyed)
					pending.Remove(p);
				else if(frame >= p.frame && Time.time >= p.due) {
					if(p.routine != null) {
						Resume(p);
					} else {
						pending.Remove(p);
						Call(p.owner, p.method);
					}
				}
			}
			Input.EndFrame();
			if(levelToLoad != null)
				Load(levelToLoad);
		}

		/// <summary>
		/// Sends a message to every script on the object, as Unity sends OnMouseDown or OnCollisionEnter.
		/// </summary>
		public static void Send(GameObject target, string method, params object[] args) {
			foreach(Component component in target.components.ToArray())
				if(component is MonoBehaviour)
					Call(component, method, args);
		}

		internal static void Resume(Pending p) {
			pending.Remove(p);
			try {
				if(!p.routine.MoveNext())
					return;
			} catch(System.Exception e) {
				Report(p.owner, "coroutine", e);
				return;
			}
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			p.frame = frame + 1;
			p.due = Time.time + (wait != null ? wait.seconds : 0);
			pending.Add(p);
		}

		static void Load(string scene) {
			foreach(GameObject g in objects)
				g.destroyed = true;
			objects.Clear();
			pending.Clear();
			levelToLoad = null;
			Application.loadedLevelName = scene;
			Application.loadedLevel = System.Array.IndexOf(scenes, scene);
			System.Console.WriteLine("scene: " + scene);
			build(scene);
			Wake();
		}

		static void Wake() {
			foreach(Behaviour behaviour in Behaviours())
				if(!behaviour.awoken && Live(behaviour)) {
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
		}

		static List<Behaviour> Behaviours() {
			List<Behaviour> list = new List<Behaviour>();
			foreach(GameObject g in objects)
				foreach(Component component in g.components)
					if(component is Behaviour)
						list.Add((Behaviour)component);
			return list;
		}

		static bool Live(Component component) {
			return !component.gameObject.destroyed && component.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a script's method by name; an exception is printed and the frame goes on, as in
		/// Unity's console.
		/// </summary>
		static void Call(Component component, string method, params object[] args) {
			string key = component.GetType().FullName + "." + method;
			MethodInfo info;
			if(!methods.TryGetValue(key, out info)) {
				info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = info;
			}
			if(info == null)
				return;
			try {
				info.Invoke(component, args);
			} catch(TargetInvocationException e) {
				Report(component, method, e.InnerException);
			}
		}

		static void Report(Component component, string method, System.Exception e) {
			System.Console.WriteLine("error: " + e.GetType().Name + " in " + component.GetType().Name + "." + method + ": " + e.Message);
		}
	}
}
