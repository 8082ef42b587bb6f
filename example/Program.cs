using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Plays the engine's part: starts the game on the built menu scene, runs frames and delivers a player's input.
public class Host {

	public Peli peli;

	// a fresh engine on the save folder `data`, the menu scene built and started
	public static Host Start (string data, int seed = 0, bool range = false) {
		EngineHost.Reset();
		EngineHost.DataPath = data;
		UnityEngine.Random.InitState(seed);
		SceneBuilder.Register();
		var host = new Host { peli = SceneBuilder.BuildMenu(range) };
		host.Frames(1);
		return host;
	}

	public void Frames (int n) { for (int i = 0; i < n; i++) EngineHost.Frame(); }

	public void Wait (float seconds) { Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / Time.deltaTime))); }

	// the objects named NAME or parent/child path
	static List<GameObject> All (string name) {
		string[] parts = name.Split('/');
		return EngineHost.Objects.Where(g => {
			Transform t = g.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return true;
		}).ToList();
	}

	// the object named NAME or parent/child path, an active one first
	public static GameObject Find (string name) {
		List<GameObject> found = All(name);
		return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
	}

	// the object of that name a finger can touch: active, its collider (if any) on, and seen as NGUI's UICamera sees
	// it; else null, and said
	static GameObject Touchable (string name) {
		GameObject g = All(name).FirstOrDefault(o => {
			Collider c = o.GetComponent<Collider>();
			return o.activeInHierarchy && (c == null || c.enabled) && FinalAlpha(o.transform) >= 0.001f;
		});
		if (g == null) Console.WriteLine("nothing to tap: " + name);
		return g;
	}

	// NGUI sends no touch to an invisible widget: the final alpha of the widget on the object, or of the nearest widget
	// or panel above it, is its own alpha times that of each widget and panel above it
	static float FinalAlpha (Transform t) {
		float alpha = 1;
		for (; t != null; t = t.parent) {
			UIRect r = t.GetComponent<UIRect>();
			if (r) alpha *= r.alpha;
		}
		return alpha;
	}

	public bool Tap (string name) {
		GameObject g = Touchable(name);
		if (g == null) return false;
		g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Frames(1);
		return true;
	}

	public void Press (string name, bool down) {
		GameObject g = Touchable(name);
		if (g == null) return;
		g.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
		Frames(1);
	}

	// one finger: down on NAME (or on empty screen for "-"), moved by dx, dy in steps, then up
	public void Drag (string name, float dx, float dy, int steps = 5) {
		GameObject g = name == "-" ? null : Find(name);
		Vector2 at = new Vector2(Screen.width / 2, Screen.height / 4);
		EasyTouch.Down(g, at);
		Frames(1);
		for (int i = 1; i <= steps; i++) {
			EasyTouch.Move(at + new Vector2(dx, dy) * ((float)i / steps));
			Frames(1);
		}
		EasyTouch.Up();
		Frames(1);
	}

	public void Slide (string name, float dx) {
		GameObject g = Touchable(name);
		if (g == null) return;
		g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Frames(1);
		for (int i = 0; i < 5; i++) {
			g.SendMessage("OnDrag", new Vector2(dx / 5, 0), SendMessageOptions.DontRequireReceiver);
			Wait(0.1f);
		}
		g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		Frames(1);
	}

	public void Center (string name) {
		GameObject g = Find(name);
		UICenterOnChild list = g && g.transform.parent ? g.transform.parent.GetComponent<UICenterOnChild>() : null;
		if (list == null) { Console.WriteLine("not in a centring list: " + name); return; }
		list.CenterOn(g.transform);
		Wait(1);
	}

	public void Key (string key) {
		EngineHost.PressKey(Enum.Parse<KeyCode>(key.Length == 1 && char.IsDigit(key[0]) ? "Alpha" + key : key, true));
		Frames(2);
	}

	// the developer's flight test: a disc on the older flight script launched forward at `speed` m/s until it lands;
	// returns the distance flown, or -1
	public float Fly (string script, float speed) {
		MonoBehaviour flight = SceneBuilder.TestField(script);
		if (flight == null) { Console.WriteLine("no flight script: " + script); return -1; }
		Vector3 start = flight.transform.position;
		flight.rigidbody.velocity = flight.transform.forward * speed;
		float t = 0;
		// until the ground stops its fall: near the ground, no longer coming down
		while (t < 30 && (flight.transform.position.y > 0.1f || flight.rigidbody.velocity.y < 0)) { Frames(1); t += Time.deltaTime; }
		float distance = Vector3.Distance(new Vector3(start.x, 0, start.z), new Vector3(flight.transform.position.x, 0, flight.transform.position.z));
		Console.WriteLine(script + (t < 30 ? " landed " : " still flying ") + distance.ToString("0.0", CultureInfo.InvariantCulture) + " m ahead after "
			+ t.ToString("0.00", CultureInfo.InvariantCulture) + " s");
		UnityEngine.Object.Destroy(flight.transform.parent.gameObject);
		return t < 30 ? distance : -1;
	}

	public static string Show (string name) {
		GameObject g = Find(name);
		if (g == null) return name + ": not found";
		string s = name + ": " + (g.activeInHierarchy ? "active" : "inactive");
		UILabel l = g.GetComponent<UILabel>();
		if (l) s += ", text \"" + l.text.Replace("\n", "\\n") + "\"";
		UISprite p = g.GetComponent<UISprite>();
		if (p) s += ", sprite \"" + p.spriteName + "\"";
		if (p && p.color != Color.white) { Color32 c32 = p.color; s += ", color " + c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2"); }
		UIRect r = g.GetComponent<UIRect>();
		if (r) s += ", alpha " + r.alpha.ToString("0.##", CultureInfo.InvariantCulture);
		UIToggle t = g.GetComponent<UIToggle>();
		if (t) s += ", toggle " + t.value;
		UIProgressBar b = g.GetComponent<UIProgressBar>();
		if (b) s += ", value " + b.value.ToString("0.###", CultureInfo.InvariantCulture);
		Peli pe = g.GetComponent<Peli>();
		if (pe) s += ", state " + pe.state;
		Collider c = g.GetComponent<Collider>();
		if (c) s += ", collider " + (c.enabled ? "on" : "off");
		s += ", at " + g.transform.position;
		if (g.transform.eulerAngles != Vector3.zero) s += ", turned " + g.transform.eulerAngles;
		if (g.transform.localScale != Vector3.one) s += ", scale " + g.transform.localScale;
		if (g.transform.childCount > 0) s += ", children " + string.Join(" ", g.transform.Cast<Transform>().Select(x => x.name));
		return s;
	}

	static float F (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public void Run (string line) {
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		try {
			switch (a[0]) {
			case "tap": Tap(a[1]); break;
			case "press": Press(a[1], true); break;
			case "release": Press(a[1], false); break;
			case "drag": Drag(a[1], F(a[2]), F(a[3]), a.Length > 4 ? int.Parse(a[4]) : 5); break;
			case "slide": Slide(a[1], F(a[2])); break;
			case "center": Center(a[1]); break;
			case "key": Key(a[1]); break;
			case "fly": Fly(a[1], F(a[2])); break;
			case "wait": Wait(F(a[1])); break;
			case "show": foreach (string n in a.Skip(1)) Console.WriteLine(Show(n)); break;
			default: Console.WriteLine("unknown command: " + a[0]); break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine("bad command: " + line);
		}
	}

	static void Main (string[] args) {
		string data = System.IO.Path.Combine(Environment.CurrentDirectory, "save");
		int seed = Environment.TickCount;
		bool range = false;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--data") data = System.IO.Path.GetFullPath(args[++i]);
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else if (args[i] == "--range") range = true;
		}
		Host host = Start(data, seed, range);
		string line;
		while ((line = Console.ReadLine()) != null) host.Run(line);
	}
}
