/*
 * Plays holes through the test host by throwing, putting and tapping in, then reads texts,
 * positions and ES2 saves. OpenHole reuses a running host. For any hole but the first, it rewrites
 * the saved vaylat records and starts again on that save. Some facts call HoleCompleted or the
 * NewThrow coroutine on ThrowControl directly, to check scoring and landing texts without a
 * flight.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HoleTests : GameTest {

	// from the menu (started now unless it is) onto the tee of the hole, the intro tapped away; a hole after the
	// first is opened in the save first, as playing the holes before it would
	void OpenHole (string hole = "hole_0_0/nappi", int seed = 3) {
		if (host == null) Start(seed);
		if (hole != "hole_0_0/nappi") {
			// Remove drops each record's last character and 1 takes its place, so 0,0,0,0 would
			// become 0,0,0,1; this relies on the last field being one character.
			ES2.Save(ES2.LoadList<string>("vaylat").Select(v => v.Remove(v.Length - 1) + "1").ToList(), "vaylat");
			Start(seed);
		}
		EnterHole(hole, 1);
	}

	static Vector3 At (string name) { return Find(name).transform.position; }

	void Drive () {
		host.Drag("throwImage", 0, 400);
		host.Wait(14);
	}

	/// <summary>
	/// hole_0_0 puts the player on aloituspaikka, 55 m out at a height of 0.0 m.
	/// </summary>
	[Fact]
	public void TheHoleOpensOnTheTeeWithDistanceHeightAndWind () {
		OpenHole();
		Assert.Equal(At("aloituspaikka"), At("pelaaja"));
		Assert.Equal("55 m", Text("distanceToBasketUiLabel"));
		Assert.Equal("0.0 m", Text("heightToBasketUiLabel"));
		Assert.EndsWith(" m/s", Text("tuuliUiLabel"));
		Assert.Equal(1f, Find("throwImage").GetComponent<UIPanel>().alpha);
	}

	[Fact]
	public void ADriveFliesOnTheDiscsFlightModelAndThePlayerWalksToIt () {
		OpenHole();
		host.Drag("throwImage", 0, 400);
		Vector3 a = At("kiekko");
		// One frame after the drag the disc must be more than 0.2 further in z, so the flight
		// begins on that frame.
		host.Frames(1);
		Assert.True(At("kiekko").z > a.z + 0.2f);
		host.Wait(14);
		Assert.Contains(Text("laskeutumispaikkaTeksti"), new[] { "Fairway", "Green" });
		Assert.Equal("2nd throw", Text("heittonumeroTeksti"));
		Assert.True(At("pelaaja").z > 40);
		Assert.True(int.Parse(Text("distanceToBasketUiLabel").Split(' ')[0]) < 15);
	}

	/// <summary>
	/// A -900 drag on "-" turns the player far enough that the drive lands out of bounds, and the
	/// player stays at aloituspaikka.
	/// </summary>
	[Fact]
	public void OutOfBoundsThrowsAgainFromTheOldSpot () {
		OpenHole();
		host.Drag("-", -900, 0);
		Drive();
		Assert.Equal("Out of Bounds", Text("laskeutumispaikkaTeksti"));
		Assert.Equal(At("aloituspaikka"), At("pelaaja"));
	}

	[Fact]
	public void WaterThrowsAgainFromTheOldSpot () {
		OpenHole("hole_0_3/nappi", 4);
		host.Drag("-", -1000, 0);
		Drive();
		Assert.Equal("Water", Text("laskeutumispaikkaTeksti"));
		Assert.Equal(At("aloituspaikka"), At("pelaaja"));
	}

	/// <summary>
	/// Samples the speed as the disc's z passes 20, 22.5, 25, 27.5 and 30, at most one sample per
	/// frame; the drop across the crown must exceed twice the drop before it, so speeds 20, 19, 17,
	/// 14 give 5 against 2.
	/// </summary>
	[Fact]
	public void LeavesSlowTheDisc () {
		OpenHole("hole_0_2/nappi", 4);
		host.Drag("throwImage", 0, 400);
		Rigidbody disc = Find("kiekko").GetComponent<Rigidbody>();
		var speeds = new List<float>();
		for (float z = 20; z <= 30; host.Frames(1))
			if (At("kiekko").z >= z) { speeds.Add(disc.velocity.magnitude); z += 2.5f; }
		// 2.5 m before the crown, at its edges, after it
		Assert.True(speeds[1] - speeds[3] > 2 * (speeds[0] - speeds[1]));
	}

	/// <summary>
	/// A drag of 20 instead of 400 leaves kiekko under discInHand and throwImage still taking
	/// touches.
	/// </summary>
	[Fact]
	public void AWeakDragThrowsNothing () {
		OpenHole();
		host.Drag("throwImage", 0, 20);
		host.Wait(2);
		Assert.Equal("discInHand", Find("kiekko").transform.parent.name);
		Assert.True(Find("throwImage").GetComponent<BoxCollider>().enabled);
	}

	/// <summary>
	/// With seed 7, a drive and one putt end close enough for tapInButton to accept the tap.
	/// </summary>
	[Fact]
	public void TapInCompletesTheHole () {
		OpenHole(seed: 7);
		Drive();
		host.Drag("throwImage", 0, 300);
		host.Wait(10);
		Assert.True(host.Tap("tapInButton"));
		host.Wait(2);
		Assert.Equal("PAR", Text("tulosteksti"));
	}

	/// <summary>
	/// The asserted 11 stars equal the three saved 3s plus the birdie's 2, which also turns the
	/// first record's third field from 0 to 2; 2500 coins are a fresh save's 2000 plus the 500 won.
	/// </summary>
	[Fact]
	public void TheResultSavesStarsAndCoinsAndOpensTheNextHoleAndACourse () {
		Start(4);
		ES2.Save(new List<string> { "0,0,0,1", "0,5,3,1", "0,6,3,1", "0,7,3,1" }, "vaylat");
		Start(4);
		OpenHole();
		Drive();
		// the hidden result panel takes no touch
		Assert.False(host.Tap("tulosTapToSkip"));
		Assert.True(Find("pelaaja").GetComponent<Animator>().GetBool("putt"));
		host.Drag("throwImage", 0, 300);
		host.Wait(8);
		Assert.Equal("BIRDIE", Text("tulosteksti"));
		Assert.Equal("tahdet_100_2", Find("tulostahdet").GetComponent<UISprite>().spriteName);
		Assert.Equal("500", Text("tuloskolikkomaara"));
		Assert.True(host.Tap("tulosTapToSkip"));
		host.Wait(5);
		Assert.True(Find("valikko").activeInHierarchy);
		Assert.Equal(0f, Find("tulosvalikko").GetComponent<UIRect>().alpha);
		Assert.Equal("2500", Text("kolikotLabel"));
		List<string> vaylat = ES2.LoadList<string>("vaylat");
		Assert.Contains("0,0,2,1", vaylat);
		Assert.Contains("0,1,0,1", vaylat);
		Peli peli = Find("Peli").GetComponent<Peli>();
		Assert.Equal(11, peli.tahdet);
		Assert.True(peli.radat[0].auki);
	}

	/// <summary>
	/// The listener is added only after OpenHole because Start clears every static delegate field;
	/// it joins text and stars, so +2 with 0 stars reads +20.
	/// </summary>
	[Fact]
	public void ResultNamesAndStarsFollowThrowsAndPar () {
		OpenHole("hole_0_2/nappi");
		var got = new List<string>();
		ThrowControl.HoleComplete listen = (heitot, tulos, teksti, tahdet) => got.Add(teksti + tahdet);
		ThrowControl.OnHoleComplete += listen;
		ThrowControl thrower = Find("Thrower").GetComponent<ThrowControl>();
		for (int i = 0; i < 7; i++) thrower.HoleCompleted();
		ThrowControl.OnHoleComplete -= listen;
		Assert.Equal(new[] { "ACE3", "EAGLE3", "BIRDIE2", "PAR1", "BOGEY0", "+20", "+30" }, got);
	}

	/// <summary>
	/// inground and inair both read Fairway, while the same inground with kiekko 5 m from kori
	/// reads Green.
	/// </summary>
	[Fact]
	public void LandingKinds () {
		OpenHole();
		ThrowControl thrower = Find("Thrower").GetComponent<ThrowControl>();
		var kinds = new Dictionary<string, string> { { "inground", "Fairway" }, { "inair", "Fairway" }, { "obarea", "Out of Bounds" }, { "ob", "Out of Bounds" }, { "water", "Water" } };
		foreach (var k in kinds) {
			thrower.StartCoroutine(thrower.NewThrow(k.Key));
			Assert.Equal(k.Value, Text("laskeutumispaikkaTeksti"));
		}
		Find("kiekko").transform.position = At("kori") + Vector3.forward * 5;
		thrower.StartCoroutine(thrower.NewThrow("inground"));
		Assert.Equal("Green", Text("laskeutumispaikkaTeksti"));
	}

	[Fact]
	public void RestartAndBackToMenu () {
		// the intro plays to its end untapped
		Start(3);
		host.Tap("hole_0_0/nappi");
		host.Tap("startHoleNappi");
		host.Wait(6);
		Drive();
		host.Tap("restartButton");
		host.Wait(2);
		// the tap starts the hole once
		Assert.Single(Regex.Matches(Log(() => host.Tap("introTapToPlay")), "play tuuli "));
		host.Wait(1);
		Assert.Equal(At("aloituspaikka"), At("pelaaja"));
		Assert.Equal("55 m", Text("distanceToBasketUiLabel"));
		host.Tap("backToMenuButton");
		host.Wait(2);
		Assert.True(Find("valikko").activeInHierarchy);
		Assert.False(Find("pelivalikko").activeInHierarchy);
		Assert.Equal(2, Find("kiekotUiGrid").transform.childCount);
	}

	/// <summary>
	/// Start's range flag skips the intro and puts the basket 120 m out, ready to throw.
	/// </summary>
	[Fact]
	public void TheRangeOpensStraightIntoThrowing () {
		Start(3, true);
		host.Wait(2);
		Assert.False(Find("introvalikko").activeInHierarchy);
		Assert.Equal("120 m", Text("distanceToBasketUiLabel"));
		Drive();
		Assert.Contains(Text("laskeutumispaikkaTeksti"), new[] { "Fairway", "Green" });
	}
}
