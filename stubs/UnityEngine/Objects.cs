// Stand-in for Unity's engine (UnityEngine): objects, components and the hierarchy, only what the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject can be copied here, and only its own components, each shallowly; Unity
		/// also accepts a component and clones the whole hierarchy, children included.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (Component component in source.components.Where(c => !(c is Transform))) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(source.activeSelf);
			return copy as T;
		}

		/// <summary>
		/// Unity puts off every destroy until after the current frame's updates; here a delay of
		/// zero removes the object or component at once.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) {
			if (t > 0f) {
				Engine.doomed.Add((obj, Time.time + t));
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
			} else if (obj is GameObject go) {
				Engine.objects.Remove(go);
				go.transform.parent = null;
				foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).keep = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Only an exact name matches here; Unity's Find also walks a path containing '/'.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Message(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// The parent's rotation and scale are ignored here, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform Find(string n) {
			return children.FirstOrDefault(c => c.gameObject.name == n);
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(Vector3 translation) {
			localPosition += translation;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}

		// Unity finds a script's messages (Start, Update, OnTriggerEnter2D...) by name, public or not.
		internal void Message(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}
