using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game on a fresh engine and its own save folder, as the example does.
public abstract class GameTest : IDisposable {

	protected readonly string data = Path.Combine(Path.GetTempPath(), "discgolf-test-" + Guid.NewGuid().ToString("N"));
	protected Host host;

	protected Host Start (int seed = 1, bool range = false) {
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
