// Stands in for Unity (UnityEngine), which is not here: the player loop that the host drives, time,
// input that the host sets, a plain pick for raycasts, in-memory PlayerPrefs and the application.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// The host's side: it builds each scene's objects and runs the frames.
	internal static class PlayerLoop {
		internal static Action<string> build;

		static IEnumerable<MonoBehaviour> Behaviours() => GameObject.scene.ToArray().Where(o => o.activeSelf).SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.enabled);

		// Start runs once, before a behaviour's first Update and before the host acts on it.
		internal static void Start() {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.started) {
					behaviour.started = true;
					behaviour.Receive("Start");
				}
			}
		}
		internal static void Frame(float length) {
			Start();
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
				behaviour.Receive("Update");
			foreach (MonoBehaviour behaviour in Behaviours())
				behaviour.StepCoroutines();
			foreach (MonoBehaviour behaviour in Behaviours())
				behaviour.Receive("LateUpdate");
			Load();
		}
		// At the frame's end a scene asked for replaces every object.
		internal static void Load() {
			string level = Application.requested;
			if (level == null)
				return;
			Application.requested = null;
			GameObject.scene.Clear();
			Application.loadedLevelName = level;
			build(level);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
		internal static float time;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; }
		internal static string requested;

		public static void LoadLevel(string name) {
			requested = name;
		}
		public static void OpenURL(string url) {
			Console.WriteLine("open URL: " + url);
		}
	}

	public enum KeyCode { Escape, Menu, F4 }
	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector3 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static bool[] down = new bool[3], held = new bool[3], up = new bool[3];
		internal static KeyCode? key;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => 0;

		public static bool GetMouseButtonDown(int button) => down[button];
		public static bool GetMouseButton(int button) => held[button];
		public static bool GetMouseButtonUp(int button) => up[button];
		public static bool GetKey(KeyCode key) => Input.key == key;
		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
	}

	public struct Ray { }

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// No geometry: the ray hits the object that the host put under the pointer.
		internal static GameObject pointed;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { collider = pointed != null && pointed.activeSelf ? pointed.GetComponent<Collider>() : null };
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject;
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		public Ray ScreenPointToRay(Vector3 position) => new Ray();
		// The screen is a fixed 800 × 480.
		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / 800f, position.y / 480f, position.z);
	}

	public static class PlayerPrefs {
		// What a saved game holds, in memory.
		internal static SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

		public static int GetInt(string key) => saved.GetValueOrDefault(key) as int? ?? 0;
		public static string GetString(string key) => saved.GetValueOrDefault(key) as string ?? "";
		public static void SetInt(string key, int value) {
			saved[key] = value;
		}
		public static void SetString(string key, string value) {
			saved[key] = value;
		}
		public static void DeleteAll() {
			saved.Clear();
		}
	}

	public static class Handheld {
		public static void Vibrate() {
			Console.WriteLine("vibrate");
		}
	}

	public static class Resources {
		// The art is missing: a blank sprite named after the path stands in for it.
		public static Object Load(string path, Type systemTypeInstance) => new Sprite { name = path };
	}
}
