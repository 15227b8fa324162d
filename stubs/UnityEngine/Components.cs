// Stand-in of the Unity 4 engine, not the engine itself: the components and value types that the
// game's scripts use, with the little behaviour they rely on (moves, turns, the nav agent's straight
// path, the stick's hit test). Sounds and the Android plug-in print a line instead of playing.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)System.Math.Sqrt(sqrMagnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) {
			return vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * System.Math.Clamp(t, 0, 1);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		float yaw;

		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
			}
		}

		public Vector3 localPosition { get; set; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// The heading in degrees: the scripts only ever turn about the vertical axis.
		/// </summary>
		public Vector3 eulerAngles { get { return new Vector3(0, yaw, 0); } }
		public Vector3 up { get { return Vector3.up; } }
		public Vector3 forward { get { return new Vector3((float)System.Math.Sin(Radians), 0, (float)System.Math.Cos(Radians)); } }
		public Vector3 right { get { return new Vector3((float)System.Math.Cos(Radians), 0, -(float)System.Math.Sin(Radians)); } }
		double Radians { get { return yaw * System.Math.PI / 180; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Rotate(Vector3 eulerAngles) {
			yaw = (yaw + eulerAngles.y) % 360;
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return right * direction.x + up * direction.y + forward * direction.z;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject { get; set; }
	}

	public class CharacterController : Component {
		public void Move(Vector3 motion) {
			transform.position = transform.position + motion;
		}
	}

	public class Texture : Object {
	}

	public class Sprite : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AnimationState {
		public float speed = 1;
		public float length;
	}

	/// <summary>
	/// Clips are named states with a length; the host adds them. Play switches to a clip at once.
	/// </summary>
	public class Animation : Behaviour {
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string playing;

		public AnimationState this[string name] {
			get { return states.GetValueOrDefault(name); }
		}

		public bool Play(string animation) {
			if(!states.ContainsKey(animation))
				return false;
			playing = animation;
			return true;
		}

		public void Stop() {
			playing = null;
		}

		public bool IsPlaying(string name) {
			return playing == name;
		}
	}

	/// <summary>
	/// A straight path to the destination, walked at speed each frame while the agent is enabled.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool pathPending { get { return false; } }
		public bool hasPath { get; private set; }
		public Vector3 velocity { get; private set; }
		Vector3 target;

		public Vector3 destination {
			get { return target; }
			set {
				target = value;
				hasPath = true;
			}
		}

		public float remainingDistance { get { return Vector3.Distance(transform.position, target); } }

		void Update() {
			Vector3 way = target - transform.position;
			if(hasPath && way.magnitude > speed * Time.deltaTime) {
				velocity = way * (speed / way.magnitude);
				transform.position = transform.position + velocity * Time.deltaTime;
			} else if(hasPath) {
				transform.position = target;
				hasPath = false;
				velocity = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// A screen image placed at a viewport position; its screen rectangle is that position times
	/// the screen size, plus the pixel inset.
	/// </summary>
	public class GUITexture : Behaviour {
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) {
			float left = transform.position.x * Screen.width + pixelInset.x;
			float bottom = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= left && screenPosition.x <= left + pixelInset.width
				&& screenPosition.y >= bottom && screenPosition.y <= bottom + pixelInset.height;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Prints what it plays, as a speaker would sound it.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			System.Console.WriteLine("sound: " + clip.name + (loop ? " (looping)" : ""));
		}

		public void Stop() {
			if(isPlaying)
				System.Console.WriteLine("sound: " + clip.name + " stopped");
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			System.Console.WriteLine("sound: " + clip.name);
		}
	}

	/// <summary>
	/// Stands in for the Android exit-dialog plug-in: every call prints a line.
	/// </summary>
	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) {
			System.Console.WriteLine("android: " + className + "." + methodName + "()");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			Call(methodName);
			return (ReturnType)(object)new AndroidJavaObject(className);
		}
	}
}
