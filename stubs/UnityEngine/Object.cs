// A plain stand-in for the Unity engine (not Unity's code): objects, components and the transform
// hierarchy, with only the members that the game's scripts and the example's scene building use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// This casts the original to GameObject, so a component passed in throws here. Unity
		/// instead clones that component's whole object and returns the copy of the component.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
		}
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string is accepted here. Unity throws when a tag not defined in the project is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab, keep;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, null) { }
		/// <summary>Stand-in only: a child of parent, part of a prefab when the parent is one.</summary>
		public GameObject(string name, GameObject parent) : this(name, parent, parent != null && parent.prefab) { }
		internal GameObject(string name, GameObject parent, bool prefab) {
			objectName = name;
			this.prefab = prefab;
			transform = new Transform { go = this };
			components.Add(transform);
			if (parent != null) transform.parent = parent.transform;
			if (!prefab) Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			active = value;
			if (value) Engine.AwakePending();
		}
		/// <summary>Stand-in only: what the scene builder uses to put a component on an object.</summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { go = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.objects) if (g.objectName == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) found.Add(g);
			return found.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	/// <summary>Position, scale and rotation; a child's world position follows its parent's position
	/// and scale (rotation is kept but not applied). Enumerates its children.</summary>
	public class Transform : Component, IEnumerable {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// This is a field here, so localPosition.z can be assigned in place. In Unity it is a
		/// property, and that assignment does not compile.
		/// </summary>
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		/// <summary>Stand-in only (scene building): the local position is kept as it is.</summary>
		public Transform parent {
			get { return parentT; }
			set {
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
			}
		}
		Vector3 lossyScale {
			get {
				if (parentT == null) return localScale;
				Vector3 s = parentT.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}
		public Vector3 position {
			get {
				if (parentT == null) return localPosition;
				Vector3 p = parentT.position, s = parentT.lossyScale;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if (parentT == null) { localPosition = value; return; }
				Vector3 p = parentT.position, s = parentT.lossyScale;
				localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
			}
		}
		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
