// Stand-in for the Unity engine: the members the scripts call, and PlayerLoop.Frame for the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name;

		/// <summary>
		/// Unlike Unity, which also accepts a component as the original, clones child objects and
		/// keeps the source's active state, this stub needs a GameObject, copies no children and
		/// always gives an active copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in source.components.Skip (1))
				copy.components.Add (c.CopyTo (copy));
			return copy;
		}
		/// <summary>
		/// Unity destroys the object at the end of the current frame; this stub marks it destroyed
		/// at once, so it equals null straight after the call.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.destroyed = true;
			if (obj is GameObject g) {
				g.components.ForEach (c => c.destroyed = true);
				GameObject.scene.Remove (g);
			}
		}
		public static void DestroyImmediate (Object obj) => Destroy (obj);
		public static void DontDestroyOnLoad (Object target) => ((GameObject)target).kept = true;
		// A destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object obj) => obj != null;
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}
		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public static GameObject Find (string name) => scene.Find (g => g.activeSelf && g.name == name);
		/// <summary>
		/// Where no script has the method, Unity logs an error by default; this stub does nothing.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (var script in GetComponents<MonoBehaviour> ())
				PlayerLoop.Call (script, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component CopyTo (GameObject target) {
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = target;
			return copy;
		}
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour {
		internal bool awoke, started;
		public void StartCoroutine (IEnumerator routine) => PlayerLoop.Run (this, routine);
		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)PlayerLoop.Call (this, methodName));
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
		public Transform FindChild (string name) => GameObject.scene.Find (g => g.transform.parent == this && g.name == name)?.transform;
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance (Vector3 a, Vector3 b) {
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return (float)Math.Sqrt (dx * dx + dy * dy + dz * dz);
		}
		public static Vector3 operator * (Vector3 v, float d) => new Vector3 (v.x * d, v.y * d, v.z * d);
	}
	public struct Quaternion { }
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}
	public class Collider : Component { }
	public class Camera : Behaviour { }
	public class AudioListener : Behaviour { public static bool pause; }
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Here isPlaying stays true until Stop; in Unity it also turns false when the clip
		/// finishes.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		internal static int frameCount;
	}
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class PlayerLoop {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}
		static List<Routine> routines = new List<Routine> ();

		internal static object Call (MonoBehaviour script, string method, params object[] args) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			return script.GetType ().GetMethod (method, flags)?.Invoke (script, args);
		}
		static bool MoveOn (Routine routine) {
			if (!routine.body.MoveNext ())
				return false;
			routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0f;
			return true;
		}
		internal static void Run (MonoBehaviour owner, IEnumerator body) {
			var routine = new Routine { owner = owner, body = body };
			if (MoveOn (routine))
				routines.Add (routine);
		}
		// One frame: Awake, Start and Update of the scripts, then the coroutines started before it.
		public static void Frame (float length) {
			Time.frameCount++;
			Time.deltaTime = length * Time.timeScale;
			var waiting = routines.ToArray ();
			foreach (var g in GameObject.scene.ToArray ())
				foreach (var script in g.GetComponents<MonoBehaviour> ()) {
					if (!g.activeSelf || g.destroyed)
						break;
					if (!script.awoke) {
						script.awoke = true;
						Call (script, "Awake");
					}
					if (!script.enabled || g.destroyed)
						continue;
					if (!script.started) {
						script.started = true;
						Call (script, "Start");
					}
					Call (script, "Update");
				}
			foreach (var routine in waiting)
				// As in Unity, a coroutine ends once its object is destroyed or inactive.
				if (routine.owner == null || !routine.owner.gameObject.activeSelf || (routine.wait -= Time.deltaTime) <= 0 && !MoveOn (routine))
					routines.Remove (routine);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour {
		float fill;
		// Clamped to 0..1, as Unity does.
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0f, 1f); }
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; }
	public static class SceneManager {
		static Scene active;
		public static Scene GetActiveScene () => active;
		// Drops every object not kept by DontDestroyOnLoad; the host then builds the scene.
		public static void LoadScene (string sceneName) {
			foreach (var g in GameObject.scene.ToArray ())
				if (!g.kept)
					Object.Destroy (g);
			active.name = sceneName;
		}
	}
}
