/*
 * Presses developer keys through the test host and reads what the game prints, captured with
 * GameTest.Log.
 */
using System;
using UnityEngine;
using Xunit;

public class DeveloperTests : GameTest {

	[Fact]
	public void MenuKeysSetTheStartMenuLogTheConnectionAndDeleteTheDiscs () {
		Start();
		host.Key("V");
		Assert.Equal(Peli.State.Alkuvalikko, host.peli.state);
		Assert.Contains("connection state:UNDEFINED player:", Log(() => host.Key("L")));
		host.Tap("connectNappi");
		Assert.Contains("connection state:CONNECTED player:UM_PlayerTemplate", Log(() => host.Key("L")));
		// a release build has no developer keys
		Debug.isDebugBuild = false;
		host.Key("Alpha0");
		Assert.True(ES2.Exists(SavedDiscs));
		Debug.isDebugBuild = true;
		host.Key("Alpha0");
		Assert.False(ES2.Exists(SavedDiscs));
	}

	[Fact]
	public void KeyOneWearsTheDiscInUseAndSavesIt () {
		Start();
		EnterHole();
		host.Key("Alpha1");
		Assert.Equal("1", Wear());
	}

	/// <summary>
	/// The length is the text after the first "heiton pituus:" up to the line end, parsed with the
	/// invariant culture so a dot decimal reads the same under any machine locale; seed 3 and the
	/// 0.3 s wait put the disc in flight before A.
	/// </summary>
	float Throw (bool gust) {
		Start(3);
		EnterHole();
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

	/// <summary>
	/// The debug script must log its splits yet fly exactly as far as aviarScript with the same 25.
	/// </summary>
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
		Assert.Empty(EngineHost.Exceptions);
	}
}
