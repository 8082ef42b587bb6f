using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DeveloperTests : GameTest {

	const string Kiekot = "kiekot?encrypt=true&password=kiekot";

	// what the game logs while `play` runs
	static string Log (Action play) {
		TextWriter was = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { play(); } finally { Console.SetOut(was); }
		return log.ToString();
	}

	void PlayHole () {
		host.Tap("hole_0_0");
		host.Tap("startHoleNappi");
		host.Wait(2);
		host.Tap("introTapToPlay");
		host.Wait(3);
	}

	[Fact]
	public void MenuKeysSetTheStartMenuLogTheConnectionAndDeleteTheDiscs () {
		Start();
		host.Key("V");
		Assert.Equal(Peli.State.Alkuvalikko, host.peli.state);
		Assert.Contains("connection state:UNDEFINED player:", Log(() => host.Key("L")));
		host.Tap("connectNappi");
		Assert.Contains("connection state:CONNECTED player:UM_PlayerTemplate", Log(() => host.Key("L")));
		Assert.True(ES2.Exists(Kiekot));
		host.Key("Alpha0");
		Assert.False(ES2.Exists(Kiekot));
	}

	[Fact]
	public void KeyOneWearsTheDiscInUseAndSavesIt () {
		Start();
		PlayHole();
		host.Key("Alpha1");
		Assert.Equal("1", ES2.LoadList<string>(Kiekot)[0].Split(',')[9]);
	}

	float Throw (bool gust) {
		Start(3);
		PlayHole();
		host.Drag("throwImage", 0, 400);
		host.Wait(0.3f);
		if (gust) host.Key("A");
		string log = Log(() => host.Wait(9));
		return float.Parse(log.Split("heiton pituus:")[1].Split('\n')[0], System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void KeyAGivesTheFlyingDiscAWindGust () {
		float calm = Throw(false);
		Assert.InRange(calm, 30, 80);
		Assert.True(Math.Abs(Throw(true) - calm) > 1);
	}

	[Fact]
	public void TheDebugFlightScriptLogsItsSplitsAndFlightTime () {
		Start();
		float flown = 0;
		string log = Log(() => flown = host.Fly("aviarScriptDebug", 25));
		Assert.Contains("<color=red> 10m time:", log);
		Assert.Contains("<color=red> 30m time:", log);
		Assert.Contains("flight time:", log);
		Assert.InRange(flown, 30, 60);
		Assert.Equal(flown, host.Fly("aviarScript", 25));
		Assert.True(host.Fly("aviarScript", 15) < flown);
		Assert.Empty(EngineHost.Exceptions);
	}
}
