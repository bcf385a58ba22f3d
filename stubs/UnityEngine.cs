// Stand-in for the Unity engine: only the members that src/ calls, and the frame step that the host drives.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum Space { World, Self }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(float f, Vector3 v) => new Vector3(f * v.x, f * v.y, f * v.z);
		public void Normalize() {
			float length = (float)System.Math.Sqrt(x * x + y * y + z * z);
			this = length > 1e-5f ? (1 / length) * this : new Vector3();
		}
	}

	public struct Quaternion {
		float angle;
		/// <summary>
		/// Only the z angle is kept and x and y are ignored, unlike Unity, where Euler rotates
		/// about all three axes.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double r = q.angle * System.Math.PI / 180, c = System.Math.Cos(r), s = System.Math.Sin(r);
			return new Vector3((float)(c * v.x - s * v.y), (float)(s * v.x + c * v.y), v.z);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		public static int frameCount;
		/// <summary>
		/// Time advances a fixed 1/60 second per Step, so 60 frames make one second, while Unity's
		/// time follows real frame durations.
		/// </summary>
		public static float time => frameCount / 60f;
	}

	public static class Input {
		public static HashSet<string> keys = new HashSet<string>();
		public static Vector3 mousePosition;
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetMouseButton(int button) => keys.Contains("mouse" + button);
	}

	public class Camera {
		public static Camera main = new Camera();
		/// <summary>
		/// A fixed mapping: pixel (400, 300) is the world origin and 60 pixels make one unit,
		/// whereas Unity's result depends on the camera's placement and projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 400) / 60, (p.y - 300) / 60, p.z);
	}

	public static class Resources {
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static Object Load(string name) => prefabs.GetValueOrDefault(name);
		public static T Load<T>(string name) where T : Object => Load(name) as T;
	}

	public static class Application {
		public static bool quitting;
		public static string levelToLoad;
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		/// <summary>
		/// Only sets a flag that Program and the tests read; Unity shuts down the running player.
		/// </summary>
		public static void Quit() => quitting = true;
		public static void LoadLevel(string name) => levelToLoad = name;
	}

	public class Object {
		public string name;
		public static List<GameObject> scene = new List<GameObject>();
		public static List<Object> destroyed = new List<Object>();
		public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The cast lets only GameObjects be cloned here, while Unity also clones a Component
			// together with its GameObject.
			var prefab = (GameObject)original;
			var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
			copy.components = prefab.components.Select(c => c.CopyTo(copy)).ToList();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy(Object obj) => destroyed.Add(obj);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; scene.Add(this); }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component CopyTo(GameObject owner) { var c = (Component)MemberwiseClone(); c.gameObject = owner; return c; }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 up => rotation * Vector3.up;
		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space space) => position = position + (space == Space.World ? v : rotation * v);
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class Collider2D : Behaviour { public float radius = 0.5f; }

	public static class Engine {
		static HashSet<Component> started = new HashSet<Component>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Reset() {
			Time.frameCount = 0;
			Application.quitting = false;
			Application.levelToLoad = null;
			Object.destroyed.Clear();
			Input.keys.Clear();
		}

		public static void Load(string level) {
			Object.scene.Clear();
			touching.Clear();
			started.Clear();
			Application.scenes[level]();
		}

		// One frame: Start, Update, the triggers of the colliders that overlap, then what Destroy and LoadLevel asked for.
		public static void Step() {
			var live = Object.scene.ToList();
			var scripts = live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var s in scripts) if (started.Add(s)) Send(s, "Start");
			foreach (var s in scripts) Send(s, "Update");
			var colliders = live.SelectMany(o => o.components).OfType<Collider2D>().ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			foreach (var a in colliders) foreach (var b in colliders.SkipWhile(c => c != a).Skip(1)) {
				Vector3 d = a.transform.position - b.transform.position;
				if (System.Math.Sqrt(d.x * d.x + d.y * d.y) >= a.radius + b.radius) continue;
				foreach (var message in touching.Contains((a, b)) ? new[] { "OnTriggerStay2D" } : new[] { "OnTriggerEnter2D", "OnTriggerStay2D" }) {
					foreach (var s in a.gameObject.components.OfType<MonoBehaviour>()) Send(s, message, b);
					foreach (var s in b.gameObject.components.OfType<MonoBehaviour>()) Send(s, message, a);
				}
				now.Add((a, b));
			}
			touching = now;
			Object.scene.RemoveAll(Object.destroyed.Contains);
			Object.destroyed.Clear();
			Time.frameCount++;
			if (Application.levelToLoad != null) Load(Application.levelToLoad);
			Application.levelToLoad = null;
		}

		static void Send(MonoBehaviour script, string message, params object[] args) =>
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
	}
}
