// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutine yield types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }
		static bool Dead (Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool (Object o) { return !Dead(o); }
		public static bool operator == (Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode () { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }
		internal Object Copy () { var o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static Object Instantiate (Object original) { return EngineHost.Clone(original); }
		public static void Destroy (Object obj) { if (obj) EngineHost.doomed.Add(obj); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject g = obj is Component c ? c.gameObject : obj as GameObject;
			if (g) g.transform.root.gameObject.keep = true;
		}
		public static Object[] FindObjectsOfType (Type t)
		{
			var l = new List<Object>();
			foreach (var g in EngineHost.objects.ToArray())
				if (g.activeInHierarchy)
					foreach (var c in g.comps) if (t.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}
		public static T[] FindObjectsOfType<T> () where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, asset, keep;
		/// <summary>
		/// Any string is accepted here; Unity throws when the assigned tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			comps.Add(transform);
			EngineHost.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && !asset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { if (active != value) EngineHost.Change(this, () => active = value); }

		public Component AddComponent (Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy) EngineHost.Wake(m);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent (Type t)
		{
			foreach (var c in comps) if (t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T> () { return comps.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }
		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy) return default(T);
			var c = GetComponent(typeof(T));
			if (c != null) return (T)(object)c;
			foreach (Transform t in transform) {
				var r = t.gameObject.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return default(T);
		}
		public T GetComponentInParent<T> ()
		{
			// Every object up the chain is searched, active or not; Unity's GetComponentInParent
			// returns only components on active GameObjects.
			for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)(object)c; }
			return default(T);
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && EngineHost.Invoke(m, methodName, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string path)
		{
			var parts = path.Trim('/').Split('/');
			foreach (var g in EngineHost.objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				var t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (t == null || !path.StartsWith("/"))) return g;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (var g in EngineHost.objects.ToArray()) if (g.activeInHierarchy && g.tag == tag) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T> () { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T>(); }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour m) EngineHost.Toggle(m); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;
		public Coroutine StartCoroutine (IEnumerator routine) { return EngineHost.StartRoutine(this, routine); }
		public void StopCoroutine (IEnumerator routine) { EngineHost.StopRoutines(c => c.owner == this && c.routine == routine); }
		public void StopAllCoroutines () { EngineHost.StopRoutines(c => c.owner == this); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}
}
