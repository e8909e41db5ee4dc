// Stands in for Unity (UnityEngine), which is not here: the scene's objects, their components and
// behaviours, and the messages Unity sends them. A plain stand-in, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Here only a component is removed, and at once; Unity also destroys a GameObject, and it
		/// waits until the current frame's updates are over.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is Component component)
				component.gameObject.components.Remove(component);
		}
	}

	public class GameObject : Object {
		// The loaded scene's objects, in the order they were made.
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}
		public GameObject gameObject => this;
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();

		/// <summary>
		/// Only the flag changes here, unlike Unity, which also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		/// <summary>
		/// Awake runs at once here even on an inactive object; Unity waits until the object becomes
		/// active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			component.Receive("Awake");
			return component;
		}
		/// <summary>
		/// A message that no component takes is silently ignored here, while Unity's default for
		/// SendMessage logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component component in components.ToArray())
				component.Receive(methodName, value);
		}
		public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);
		public static GameObject FindWithTag(string tag) => scene.Find(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Animation animation => gameObject.animation;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		// Calls this component's method of that name, if it has one, as Unity's messages do; an
		// exception is printed, as Unity logs it, and the game goes on.
		internal void Receive(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		class Routine {
			public string name;
			public IEnumerator body;
			public float until;
		}
		readonly List<Routine> routines = new List<Routine>();
		internal bool started;

		public void StartCoroutine(string methodName) {
			Run(methodName, (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}
		public void StartCoroutine(IEnumerator routine) {
			Run(null, routine);
		}
		public void StopCoroutine(string methodName) {
			routines.RemoveAll(r => r.name == methodName);
		}
		public void StopCoroutine(IEnumerator routine) {
			routines.RemoveAll(r => r.body == routine);
		}
		void Run(string name, IEnumerator body) {
			Routine routine = new Routine { name = name, body = body };
			routines.Add(routine);
			Step(routine);
		}
		// Runs a routine on to its next yield once its wait is over; WaitForSeconds counts scaled time.
		void Step(Routine routine) {
			if (Time.time < routine.until)
				return;
			if (routine.body.MoveNext())
				routine.until = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
			else
				routines.Remove(routine);
		}
		internal void StepCoroutines() {
			foreach (Routine routine in routines.ToArray()) {
				try {
					if (routines.Contains(routine))
						Step(routine);
				} catch (Exception e) {
					Console.WriteLine(e);
				}
			}
		}
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		// Positions don't nest here, so the local values are the world ones.
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 localEulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// The child is only appended: it is not removed from an earlier parent's list, as Unity
		/// would remove it.
		/// </summary>
		public void SetParent(Transform parent) {
			parent.children.Add(this);
		}
	}
}
