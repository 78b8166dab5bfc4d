// A stand-in for Unity's engine, written for this project from the calls in src/:
// the scene's objects, their components and the scripts' base class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// No scale enters the position and rotation conversions below, unlike Unity, where a parent's
	/// scale also stretches the child's local position.
	/// </summary>
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		internal Object CloneRaw() { return (Object)MemberwiseClone(); }

		internal virtual bool alive { get { return !destroyed; } }

		// Unity's test of an object: false once it is destroyed.
		public static implicit operator bool(Object o) { return o is not null && o.alive; }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject original is cloned here: a component passed in becomes null
			// through the as cast, whereas Unity's Instantiate copies a component's whole object
			// and returns the copied component.
			GameObject clone = Host.Clone(original as GameObject);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone as T;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>
		/// The cast makes destroying a component throw InvalidCastException in this stub, whereas
		/// Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t) { Host.DestroyLater((GameObject)obj, t); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene); } }

		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string t) { return tag == t; }

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Only m_Type0 of each RequireComponent is added here, whereas Unity's attribute can
			// name up to three types and adds each one.
			foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0.Name) == null)
					Add((Component)Activator.CreateInstance(r.m_Type0));
			return (T)Add(new T());
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public static GameObject Find(string name) { return Host.Active().FirstOrDefault(g => g.name == name); }

		public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		internal override bool alive { get { return gameObject is not null && !gameObject.destroyed; } }

		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Host.Call(this, methodName)); }

		public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Timer { owner = this, method = methodName, due = Host.clock + time }); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentT; } }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		// As Unity's, a missing target turns nothing.
		public void LookAt(Transform target) { if (target) rotation = Quaternion.LookRotation(target.position - position); }
	}
}
