// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour: scene objects and their scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name {
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
		}

		static bool IsNull (Object o) => o is null || o.destroyed;
		public static bool operator == (Object a, Object b) => IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => ReferenceEquals (this, o);
		public override int GetHashCode () => base.GetHashCode ();
		public override string ToString () => name;

		internal Object Clone () => (Object)MemberwiseClone ();

		public static Object Instantiate (Object original) => Engine.Instantiate (original);

		public static void Destroy (Object obj)
		{
			if (!IsNull (obj))
				Engine.destroyQueue.Add (obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.kept = true;
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c))
							found.Add (c);
			Array result = Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue (found[i], i);
			return (Object[])result;
		}

		public static T[] FindObjectsOfType<T> () where T : Object => (T[])FindObjectsOfType (typeof (T));
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true;
		internal bool kept, isAsset;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			AddComponent (Array.IndexOf (components, typeof (RectTransform)) >= 0 ? typeof (RectTransform) : typeof (Transform));
			Engine.objects.Add (this);
			foreach (Type type in components)
				if (!typeof (Transform).IsAssignableFrom (type))
					AddComponent (type);
		}

		internal GameObject (string name, bool register)
		{
			this.name = name;
			if (register)
				Engine.objects.Add (this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parentValue)
					if (!t.gameObject.activeSelfValue)
						return false;
				return true;
			}
		}

		public void SetActive (bool value)
		{
			if (value == activeSelfValue)
				return;
			activeSelfValue = value;
			// Deactivating calls nothing here, while Unity sends OnDisable to the object's enabled
			// scripts.
			if (value && activeInHierarchy && !isAsset)
				Engine.Enabled (this);
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObjectValue = this;
			components.Add (c);
			if (c is MonoBehaviour mb)
				Engine.behaviours.Add (mb);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default (T);
		}

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public Component GetComponent (string type)
		{
			foreach (Component c in components)
				if (c.GetType ().Name == type)
					return c;
			return null;
		}

		public T GetComponentInChildren<T> ()
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all[0] : default (T);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (transform, found);
			return found.ToArray ();
		}

		static void Collect<T> (Transform t, List<T> found)
		{
			if (!t.gameObject.activeSelfValue)
				return;
			foreach (Component c in t.gameObject.components)
				if (c is T x)
					found.Add (x);
			foreach (Transform child in t.children)
				Collect (child, found);
		}

		/// <summary>
		/// This matches whole names only, while Unity's GameObject.Find also accepts a
		/// slash-separated hierarchy path.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here and an empty array in FindGameObjectsWithTag,
		/// unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					found.Add (go);
			return found.ToArray ();
		}

		internal void SendMessageInternal (string method, object arg)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour mb && !mb.destroyed)
					Engine.Call (mb, method, arg);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;
		public GameObject gameObject => gameObjectValue;
		public Transform transform => gameObjectValue.transform;
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
		public T GetComponent<T> () => gameObjectValue.GetComponent<T> ();
		public Component GetComponent (string type) => gameObjectValue.GetComponent (type);
		public T[] GetComponentsInChildren<T> () => gameObjectValue.GetComponentsInChildren<T> ();
		public bool CompareTag (string tag) => gameObjectValue.tag == tag;
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain flag here, so setting it calls no OnEnable or OnDisable, which Unity
		/// does.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);

		public Coroutine StartCoroutine (string methodName)
		{
			MethodInfo m = Engine.Method (GetType (), methodName);
			return StartCoroutine ((IEnumerator)m.Invoke (this, m.GetParameters ().Length == 0 ? null : new object[] { null }));
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal float waitUntil = -1f;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
