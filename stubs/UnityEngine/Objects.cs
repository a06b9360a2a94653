// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform), written from the calls in src/.
// Not Unity's code: objects, components and the parent/child tree, plainly kept in lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) => Engine.destroyQueue.Add(o);

		/// <summary>
		/// A child object is kept by marking its root, whereas Unity keeps only root objects and
		/// warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o is Component c ? c.gameObject : (GameObject)o;
			while (g.transform.parent != null)
				g = g.transform.parent.gameObject;
			g.keptOnLoad = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool activeSelf = true;
		internal bool keptOnLoad;
		internal readonly List<Component> components = new List<Component>();

		// A GameObject with a Transform (or a RectTransform when one is named), then the other components.
		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			attach(transform);
			Engine.objects.Add(this);
			foreach (Type t in types.Where(t => t != typeof(RectTransform)))
				AddComponent(t);
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			activeSelf = value;
			if (value && activeInHierarchy)
				Engine.awaken(this);
		}

		public bool CompareTag(string t) => tag == t;

		public Component AddComponent(Type t) {
			Component c = (Component)Activator.CreateInstance(t);
			attach(c);
			if (!Engine.loading && activeInHierarchy && c is MonoBehaviour m)
				Engine.awake(m);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		private void attach(Component c) {
			c.gameObject = this;
			// The name is copied once here, so renaming the GameObject later leaves its
			// components' names behind; in Unity a component's name is always its GameObject's.
			c.name = name;
			components.Add(c);
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		/// <summary>
		/// Inactive children are searched too, unlike Unity, whose GetComponentInChildren skips
		/// components on inactive objects unless asked to include them.
		/// </summary>
		public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		// Calls the named method on every script of this active object (a button's click, an animation event).
		public bool SendMessage(string methodName, object value = null) {
			bool received = false;
			if (!activeInHierarchy)
				return false;
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
				received |= Engine.invoke(m, methodName, value);
			return received;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame : YieldInstruction {
	}

	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int readyFrame;
		internal float readyTime;
		internal bool atEndOfFrame;
		internal bool stopped;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Engine.coroutines.Add(c);
			Engine.step(c);
			return c;
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine c in Engine.coroutines.Where(c => c.routine == routine))
				c.stopped = true;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this))
				c.stopped = true;
		}
	}

	// Positions add up from the parents, without their scale or rotation.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		internal Vector3 lossyScale => parent == null ? localScale : new Vector3(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y, parent.lossyScale.z * localScale.z);

		/// <summary>
		/// Always world up, whatever the rotation, unlike Unity, where up turns with the transform.
		/// </summary>
		public Vector3 up => Vector3.up;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// A root object reports index 0, and SetSiblingIndex leaves it in place; in Unity roots
		/// are ordered among the scene's roots.
		/// </summary>
		public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

		public void SetSiblingIndex(int index) {
			if (parent == null)
				return;
			parent.children.Remove(this);
			parent.children.Insert(Math.Clamp(index, 0, parent.children.Count), this);
		}

		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
	}

	// Anchored at the parent's centre: anchoredPosition is the local position, rect is sizeDelta around it.
	public class RectTransform : Transform {
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition {
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

		public Vector2 offsetMin => anchoredPosition - sizeDelta / 2;
	}
}
