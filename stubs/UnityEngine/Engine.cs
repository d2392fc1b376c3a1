// A stand-in for the Unity engine, not Unity itself: time, input, scenes and the sound, physics and
// animation components as far as the game's scripts use them. Time.Step, Input's held buttons and
// axes, Application.SetLevels and Application.quitCalled are the host's part, which Unity plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;

		/// <summary>
		/// Steps one frame of the given seconds: Awake, then Start, for behaviours new since the
		/// last frame, then physics, Update, coroutines, OnGUI and a pending level load.
		/// </summary>
		public static void Step (float seconds) {
			deltaTime = seconds * timeScale;
			Each (b => !b.awoken, b => { b.awoken = true; b.Call ("Awake", null); });
			Each (b => b.awoken && !b.started, b => { b.started = true; b.Call ("Start", null); });
			foreach (GameObject g in GameObject.scene.Where (g => g.activeSelf && g.GetComponent<Rigidbody2D> () != null)) {
				Vector2 v = g.GetComponent<Rigidbody2D> ().velocity;
				g.transform.position += deltaTime * new Vector3 (v.x, v.y, 0);
			}
			Each (b => b.started, b => b.Call ("Update", null));
			Each (b => b.started, b => b.Resume ());
			Each (b => b.started, b => b.Call ("OnGUI", null));
			Application.EndFrame ();
		}

		static void Each (System.Func<MonoBehaviour, bool> due, System.Action<MonoBehaviour> act) {
			foreach (GameObject g in GameObject.scene.ToArray ()) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (b.enabled && g.activeSelf && GameObject.scene.Contains (g) && due (b)) act (b);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>A device: the host holds buttons and sets what the axes read.</summary>
	public static class Input {
		public static readonly HashSet<string> buttonsHeld = new HashSet<string> ();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string axisName) {
			float value;
			return axes.TryGetValue (axisName, out value) ? value : 0;
		}

		public static bool GetButton (string buttonName) {
			return buttonsHeld.Contains (buttonName);
		}
	}

	public static class Application {
		static (string name, System.Action make)[] levels = { };
		static int levelToLoad = -1;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static bool quitCalled { get; private set; }

		/// <summary>
		/// Lists the build's scenes, each a name and the code that makes its objects, and starts a
		/// fresh run: every object goes, no input is held and time runs at 1.
		/// </summary>
		public static void SetLevels (params (string name, System.Action make)[] scenes) {
			levels = scenes;
			GameObject.scene.Clear ();
			Input.buttonsHeld.Clear ();
			Input.axes.Clear ();
			Time.timeScale = 1;
			levelToLoad = -1;
			loadedLevel = 0;
			loadedLevelName = "";
			quitCalled = false;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (int index) {
			levelToLoad = index;
		}

		public static void LoadLevel (string name) {
			levelToLoad = System.Array.FindIndex (levels, l => l.name == name);
		}

		internal static void EndFrame () {
			if (levelToLoad < 0) return;
			GameObject.scene.RemoveAll (g => !g.kept);
			loadedLevel = levelToLoad;
			loadedLevelName = levels[loadedLevel].name;
			levelToLoad = -1;
			levels[loadedLevel].make ();
		}

		public static void Quit () {
			quitCalled = true;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}

	/// <summary>What the host delivers with OnCollisionStay2D and OnCollisionExit2D.</summary>
	public class Collision2D {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>Keeps the parameters set, for the host to read back.</summary>
	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public float speed = 1;

		internal override Component Copy () {
			Animator a = (Animator)base.Copy ();
			a.parameters = new Dictionary<string, object> (parameters);
			return a;
		}

		public void SetInteger (string name, int value) {
			parameters[name] = value;
		}

		public void SetBool (string name, bool value) {
			parameters[name] = value;
		}

		public int GetInteger (string name) {
			object value;
			return parameters.TryGetValue (name, out value) ? (int)value : 0;
		}

		public bool GetBool (string name) {
			object value;
			return parameters.TryGetValue (name, out value) && (bool)value;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Sprite : Object {
	}

	public class Renderer : Component {
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class ParticleSystem : Component {
	}
}
