// Stand-in for the Unity player loop: EngineHost (host-only API: frames, scenes, resources, keys), lifecycle messages,
// coroutines, Instantiate/Destroy; and the statics Time, Screen, Input, Debug, Resources, Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		static List<Coroutine> routines = new List<Coroutine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<(AsyncOperation op, string name)> loads = new List<(AsyncOperation, string)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double gameTime, fixedTime;
		internal static int frame;

		public static string DataPath = Path.Combine(Path.GetTempPath(), "unity-data");
		public static List<Exception> Exceptions = new List<Exception>();
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		public static void RegisterScene (string name, Action build) { scenes[name] = build; }
		public static void RegisterResource (string path, Object asset)
		{
			resources[path] = asset;
			if (asset is GameObject g) Change(g, () => MarkAsset(g, true));
		}
		static void MarkAsset (GameObject g, bool on)
		{
			g.asset = on;
			if (on) objects.Remove(g);
			else objects.Add(g);
			foreach (Transform t in g.transform) MarkAsset(t.gameObject, on);
		}
		internal static Object Load (string path) { return resources.TryGetValue(path, out var o) ? o : null; }
		public static void PressKey (KeyCode key) { Input.pressed.Add(key); }

		public static void Reset ()
		{
			foreach (var g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
			objects.Clear(); doomed.Clear(); routines.Clear(); scenes.Clear(); resources.Clear(); loads.Clear(); Exceptions.Clear();
			Input.pressed.Clear(); Input.held.Clear(); Input.down.Clear(); Input.up.Clear();
			gameTime = fixedTime = 0; frame = 0;
			Time.timeScale = 1;
			Debug.isDebugBuild = true;
			MasterAudio.Reset();
			Physics.Reset();
		}

		public static void Frame ()
		{
			frame++;
			Input.Next();
			foreach (var l in loads.ToArray()) {
				loads.Remove(l);
				foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.keep) Kill(g);
				scenes[l.name]();
				l.op.isDone = true;
			}
			gameTime += Time.deltaTime;
			// Fixed steps catch up with game time without any limit, whereas Unity caps each
			// frame's step through Time.maximumDeltaTime, which bounds how many fixed steps one
			// frame runs.
			while (fixedTime + Time.fixedDeltaTime <= gameTime + 1e-6) {
				fixedTime += Time.fixedDeltaTime;
				foreach (var m in Live()) if (m.on) { Begin(m); if (m.on) Invoke(m, "FixedUpdate", null); }
				Physics.Simulate(Time.fixedDeltaTime);
				Resume(c => c.wait is WaitForFixedUpdate);
			}
			foreach (var m in Live()) if (m.on) Begin(m);
			foreach (var m in Live()) if (m.on) { Begin(m); if (m.on) Invoke(m, "Update", null); }
			Resume(c => c.frame < frame && (c.wait is WaitForSeconds ? gameTime + 1e-5 >= c.until : c.wait is AsyncOperation a ? a.isDone : !(c.wait is YieldInstruction)));
			foreach (var m in Live()) if (m.on) Invoke(m, "LateUpdate", null);
			while (doomed.Count > 0) {
				var d = doomed.ToArray();
				doomed.Clear();
				foreach (var o in d) Kill(o);
			}
			Resume(c => c.wait is WaitForEndOfFrame);
		}

		static List<MonoBehaviour> Live ()
		{
			var l = new List<MonoBehaviour>();
			foreach (var g in objects.ToArray()) foreach (var c in g.comps) if (c is MonoBehaviour m) l.Add(m);
			return l;
		}
		static void Begin (MonoBehaviour m) { if (!m.started) { m.started = true; Invoke(m, "Start", null); } }

		static MethodInfo Method (Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var mi)) return mi;
			for (var b = t; mi == null && b != typeof(MonoBehaviour); b = b.BaseType)
				mi = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = mi;
		}
		internal static bool Invoke (MonoBehaviour m, string name, object arg)
		{
			var mi = Method(m.GetType(), name);
			if (mi == null) return false;
			var ps = mi.GetParameters();
			if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
			try {
				if (mi.Invoke(m, ps.Length == 0 ? null : new[] { arg }) is IEnumerator e) m.StartCoroutine(e);
			} catch (Exception e) {
				Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
			return true;
		}
		static void Report (Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Wake (MonoBehaviour m)
		{
			if (m.destroyed || !m.go.activeInHierarchy) return;
			if (!m.awoken) { m.awoken = true; Invoke(m, "Awake", null); }
			if (m.isEnabled && !m.on && m.go.activeInHierarchy) { m.on = true; Invoke(m, "OnEnable", null); }
		}
		static void Sleep (MonoBehaviour m)
		{
			if (m.on) { m.on = false; Invoke(m, "OnDisable", null); }
			StopRoutines(c => c.owner == m);
		}
		internal static void Toggle (MonoBehaviour m)
		{
			if (!m.awoken || !m.go.activeInHierarchy) return;
			if (m.isEnabled) Wake(m);
			else if (m.on) { m.on = false; Invoke(m, "OnDisable", null); }
		}
		internal static void Change (GameObject g, Action change)
		{
			var before = ActiveTree(g);
			change();
			var after = ActiveTree(g);
			var had = new HashSet<GameObject>(before);
			var has = new HashSet<GameObject>(after);
			foreach (var o in before) if (!has.Contains(o)) foreach (var c in o.comps.ToArray()) if (c is MonoBehaviour m) Sleep(m);
			foreach (var o in after) if (!had.Contains(o) && o.activeInHierarchy) foreach (var c in o.comps.ToArray()) if (c is MonoBehaviour m) Wake(m);
		}
		static List<GameObject> ActiveTree (GameObject g)
		{
			var l = new List<GameObject>();
			if (g.activeInHierarchy) Tree(g, l, true);
			return l;
		}
		static void Tree (GameObject g, List<GameObject> l, bool activeOnly)
		{
			l.Add(g);
			foreach (var t in g.transform.children) if (!activeOnly || t.go.active) Tree(t.go, l, activeOnly);
		}

		internal static void Kill (Object o)
		{
			if (!o) return;
			if (o is GameObject g) {
				var all = new List<GameObject>();
				Tree(g, all, false);
				foreach (var x in ActiveTree(g)) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour m) Sleep(m);
				foreach (var x in all) {
					foreach (var c in x.comps.ToArray()) KillComponent(c);
					x.destroyed = true;
					objects.Remove(x);
				}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			} else if (o is Component c && !(c is Transform)) {
				c.go.comps.Remove(c);
				KillComponent(c);
			} else if (!(o is Component)) o.destroyed = true;
		}

		static void KillComponent (Component c)
		{
			if (c is MonoBehaviour m) {
				Sleep(m);
				if (m.awoken) Invoke(m, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		internal static Coroutine StartRoutine (MonoBehaviour m, IEnumerator r)
		{
			if (r == null) return null;
			if (!m.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = m, routine = r };
			routines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopRoutines (Func<Coroutine, bool> which)
		{
			foreach (var c in routines.Where(which).ToArray()) { c.done = true; routines.Remove(c); }
		}
		static void Step (Coroutine c)
		{
			while (true) {
				bool more;
				try { more = c.routine.MoveNext(); } catch (Exception e) { Report(e); more = false; }
				if (c.done) return;
				if (!more) {
					c.done = true;
					routines.Remove(c);
					foreach (var p in routines.ToArray()) if (p.wait == c && !p.done) Step(p);
					return;
				}
				var w = c.routine.Current;
				if (w is IEnumerator e2) w = StartRoutine(c.owner, e2);
				c.wait = w;
				c.frame = frame;
				if (w is WaitForSeconds s) c.until = gameTime + s.seconds;
				if (!(w is Coroutine sub && sub.done)) return;
			}
		}
		static void Resume (Func<Coroutine, bool> ready)
		{
			foreach (var c in routines.ToArray()) if (!c.done && ready(c)) Step(c);
		}

		internal static AsyncOperation LoadScene (string name)
		{
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation();
			loads.Add((op, name));
			return op;
		}

		internal static Object Clone (Object o)
		{
			if (o is Component k) { var g = (GameObject)Clone(k.go); return g.comps[k.go.comps.IndexOf(k)]; }
			if (!(o is GameObject src)) { var n = o.Copy(); n.name = o.name + "(Clone)"; return n; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = Build(src, map);
			foreach (var p in map.ToArray()) if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.lp = src.transform.position;
			root.transform.lr = src.transform.rotation;
			Change(root, () => MarkAsset(root, false));
			return root;
		}
		static GameObject Build (GameObject s, Dictionary<object, object> map)
		{
			var g = new GameObject(s.name) { active = s.active, tag = s.tag, layer = s.layer };
			MarkAsset(g, true);
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.lr = s.transform.lr;
			g.transform.ls = s.transform.ls;
			g.transform.lp = s.transform.lp;
			foreach (var c in s.comps) {
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				if (n is Behaviour b) b.isEnabled = ((Behaviour)c).isEnabled;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (var t in s.transform.children) {
				var ct = Build(t.go, map).transform;
				ct.up_ = g.transform;
				g.transform.children.Add(ct);
			}
			return g;
		}
		static void CopyFields (object s, object d, Dictionary<object, object> map)
		{
			for (var t = s.GetType(); t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(d, CopyValue(f.GetValue(s), map));
		}
		static object CopyValue (object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is ValueType) return v;
			if (map.TryGetValue(v, out var m)) return m;
			var t = v.GetType();
			if (v is Object) return v;
			if (v is Array a) {
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (var x in (IList)v) n.Add(CopyValue(x, map));
				return n;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System")) {
				var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)EngineHost.gameTime; } }
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Every frame here lasts a fixed 0.02 s of game time times timeScale, whereas in Unity
		/// deltaTime is the measured length of the last frame, so it varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		/// <summary>
		/// Unity smooths this value over recent frames; here it is simply the same fixed step as
		/// deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// This is fixed at Unity's default of 0.02 s and cannot be set, unlike Unity's, which can
		/// be assigned.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1280 by 720 at 320 dpi, whereas Unity reports the size and density
		/// of the real display or window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320; } }
	}

	/// <summary>
	/// Only these five key codes exist, with Unity's numbers; parsing any other key name throws
	/// ArgumentException, although Unity knows them all.
	/// </summary>
	public enum KeyCode { Alpha0 = 48, Alpha1 = 49, A = 97, L = 108, V = 118 }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static void Next ()
		{
			// A key the host presses is down and held for the one frame after the press and up on
			// the frame after that, whereas Unity reports a key as held for as long as it stays
			// physically down.
			up = new HashSet<KeyCode>(held.Except(pressed));
			held = pressed;
			down = new HashSet<KeyCode>(pressed);
			pressed = new HashSet<KeyCode>();
		}
		static KeyCode Key (string name) { return Enum.Parse<KeyCode>(name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name, true); }
		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown (string name) { return GetKeyDown(Key(name)); }
		public static bool GetKeyUp (string name) { return GetKeyUp(Key(name)); }
	}

	public static class Debug
	{
		// the host runs the game as the editor or a development build would; a release build has it false
		public static bool isDebugBuild = true;
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogWarning (object message) { Console.WriteLine("Warning: " + message); }
		/// <summary>
		/// The context object is dropped here, whereas in the Unity editor it lets the console
		/// entry select that object.
		/// </summary>
		public static void LogWarning (object message, Object context) { LogWarning(message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// This draws nothing, whereas Unity draws the line in the Scene view for the given
		/// duration.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration = 0) { }
	}

	public static class Resources
	{
		public static Object Load (string path) { return EngineHost.Load(path); }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return EngineHost.DataPath; } }
		public static AsyncOperation LoadLevelAsync (string name) { return EngineHost.LoadScene(name); }
	}
}
