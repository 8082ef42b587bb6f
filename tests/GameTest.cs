using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game on a fresh engine and its own save folder, as the example does.
public abstract class GameTest : IDisposable {

	protected readonly string data = Path.Combine(Path.GetTempPath(), "discgolf-test-" + Guid.NewGuid().ToString("N"));
	protected Host host;

	// a new process would start with no listeners on the scripts' static events
	protected Host Start (int seed = 1, bool range = false) {
		foreach (Type t in typeof(Peli).Assembly.GetTypes().Concat(typeof(EasyTouch).Assembly.GetTypes()))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !t.ContainsGenericParameters) f.SetValue(null, null);
		host = Host.Start(data, seed, range);
		host.Wait(1);
		return host;
	}

	protected static GameObject Find (string name) { return Host.Find(name); }
	protected static string Text (string name) { return Find(name).GetComponent<UILabel>().text; }

	public void Dispose () {
		EngineHost.Reset();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
