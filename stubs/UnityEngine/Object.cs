// A stand-in for the Unity engine, not Unity itself: objects, components and behaviours, with only
// the members that the game's scripts call and those that let a host make objects and deliver messages.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Copies a GameObject, its tag and components, to a new active root object.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component k = c.Copy ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			GameObject.scene.Remove (obj as GameObject);
		}

		public static void DestroyImmediate (Object obj) {
			Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>Calls the method of that name on each of the object's behaviours.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) b.Call (methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.FindAll (g => g.activeSelf && g.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Copy () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal class Routine {
			public IEnumerator steps;
			public float wait;
			public bool fresh = true;
		}

		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine> ();

		internal override Component Copy () {
			MonoBehaviour b = (MonoBehaviour)base.Copy ();
			b.awoken = b.started = false;
			b.routines = new List<Routine> ();
			return b;
		}

		/// <summary>Runs the routine to its first yield now; Time.Step resumes it.</summary>
		public void StartCoroutine (IEnumerator routine) {
			Routine r = new Routine { steps = routine };
			if (Advance (r)) routines.Add (r);
		}

		static bool Advance (Routine r) {
			if (!r.steps.MoveNext ()) return false;
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
			return true;
		}

		internal void Resume () {
			foreach (Routine r in routines.ToArray ()) {
				if (r.fresh) {
					r.fresh = false;
					continue;
				}
				r.wait -= Time.deltaTime;
				if (r.wait <= 0 && !Advance (r)) routines.Remove (r);
			}
		}

		/// <summary>Calls the script's own method of that name, if it has one, as Unity finds them.</summary>
		internal void Call (string methodName, object value) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			object[] args = m.GetParameters ().Length == 0 ? null : new object[] { value };
			m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	/// <summary>With a parent, position is the parent's position plus localPosition.</summary>
	public class Transform : Component {
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set {
				Vector3 origin = parentTransform == null ? Vector3.zero : parentTransform.position;
				localPosition = new Vector3 (value.x - origin.x, value.y - origin.y, value.z - origin.z);
			}
		}

		/// <summary>Setting it keeps the world position; null makes a root again.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform = value;
				position = world;
			}
		}
	}
}
