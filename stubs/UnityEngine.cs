// Stand-in for the Unity engine, which can't run here: the members that the scripts call, and the
// engine's part of a frame (Engine.Frame) for the host to call. It draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static GameObject Instantiate (GameObject original, Transform parent, bool worldPositionStays) {
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.layer = original.layer;
			copy.transform.parent = parent;
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the coroutine up to its first yield; Engine.Frame steps it on.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) {
				Engine.coroutines.Add (routine);
			}
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject> ();
		public Transform transform;
		public int layer;
		public string tag;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return all.Find (g => g.tag == tag);
		}

		// Calls methodName on each component that has one.
		public void SendMessage (string methodName) {
			foreach (Component component in components.ToArray ()) {
				Engine.Call (component, methodName);
			}
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		// Finds a descendant by a path of names such as "Unlocked/star/text".
		public Transform FindChild (string path) {
			Transform found = this;
			foreach (string name in path.Split ('/')) {
				found = found == null ? null : found.children.Find (c => c.gameObject.name == name);
			}
			return found;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}
	}

	public static class Resources {
		// A prefab is an empty GameObject named after its file under Resources/, outside the scene.
		public static T Load<T> (string path) where T : Object {
			if (!File.Exists (Path.Combine (System.AppContext.BaseDirectory, "Resources", path + ".prefab"))) {
				return null;
			}
			GameObject prefab = new GameObject (Path.GetFileName (path));
			GameObject.all.Remove (prefab);
			return prefab as T;
		}
	}

	public static class Application {
		public static string persistentDataPath {
			get { return Directory.GetCurrentDirectory (); }
		}
	}

	// The engine's part, for the host to call.
	public static class Engine {
		internal static List<IEnumerator> coroutines = new List<IEnumerator> ();

		// One frame: Start once, then Update, on every enabled behaviour whose object is active in
		// the hierarchy, then each running coroutine stepped to its next yield.
		public static void Frame () {
			foreach (GameObject go in GameObject.all.ToArray ()) {
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (behaviour.enabled && go.activeInHierarchy) {
						if (!behaviour.started) {
							behaviour.started = true;
							Call (behaviour, "Start");
						}
						Call (behaviour, "Update");
					}
				}
			}
			foreach (IEnumerator routine in coroutines.ToArray ()) {
				if (!routine.MoveNext ()) {
					coroutines.Remove (routine);
				}
			}
		}

		internal static void Call (object target, string methodName) {
			MethodInfo method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (target, null);
			}
		}
	}
}
