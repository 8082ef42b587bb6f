using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game on a fresh engine and its own save folder, as the example does.
public abstract class GameTest : IDisposable {

	/// <summary>
	/// A new folder is made per test instance, so saves never carry over between tests.
	/// </summary>
	protected readonly string data = Path.Combine(Path.GetTempPath(), "discgolf-test-" + Guid.NewGuid().ToString("N"));
	protected Host host;

	// a new process would start with no listeners on the scripts' static events
	protected Host Start (int seed = 1, bool range = false) {
		// Open generic types are skipped, because setting a static field on them throws.
		foreach (Type t in typeof(Peli).Assembly.GetTypes().Concat(typeof(EasyTouch).Assembly.GetTypes()))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !t.ContainsGenericParameters) f.SetValue(null, null);
		host = Host.Start(data, seed, range);
		host.Wait(1);
		return host;
	}

	// from the menu onto the tee of `hole`, the intro tapped away, then `settle` seconds for the controls
	protected void EnterHole (string hole = "hole_0_0/nappi", float settle = 3) {
		host.Tap(hole);
		host.Tap("startHoleNappi");
		host.Wait(2);
		host.Tap("introTapToPlay");
		host.Wait(settle);
	}

	/// <summary>
	/// Every load and save must use this same key string, with its encryption options, to reach the
	/// same data.
	/// </summary>
	protected const string SavedDiscs = "kiekot?encrypt=true&password=kiekot";
	protected static List<string> Discs () { return ES2.LoadList<string>(SavedDiscs); }
	// the saved wear of the first disc
	protected static string Wear () { return Discs()[0].Split(',')[9]; }

	// what the game logs while `play` runs
	protected static string Log (Action play) {
		TextWriter was = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// The finally restores the console even when play throws, so later output is not lost.
		try { play(); } finally { Console.SetOut(was); }
		return log.ToString();
	}

	protected static GameObject Find (string name) { return Host.Find(name); }
	protected static string Text (string name) { return Find(name).GetComponent<UILabel>().text; }

	public void Dispose () {
		// The engine is reset before the save folder is deleted.
		EngineHost.Reset();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
