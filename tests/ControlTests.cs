/*
 * Drives the throw controls of a hole with the test host's drags, taps, presses, slides and waits,
 * then checks scene objects, UILabel texts and ES2 saves. Every fact calls InHole, which starts
 * the game, enters the first hole and caches the ThrowControl and the camera transform. A second
 * InHole starts over on the same save folder, which is how a setting is shown to load back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The throw controls in a hole: aim, aim distance, hyzer angle, simple aim, putting style, tutorials, disc choice.
public class ControlTests : GameTest {

	ThrowControl thrower;
	Transform camera;

	/// <summary>
	/// Can run twice in one fact; both fields are then looked up anew from the restarted game.
	/// </summary>
	void InHole (int seed = 1) {
		Start(seed);
		EnterHole();
		thrower = Find("Thrower").GetComponent<ThrowControl>();
		camera = Find("targetCamera").transform;
	}

	/// <summary>
	/// Drags on "-" turn pelaaja and aimTarget and change the camera's local x angle; adding 360
	/// before % 360 absorbs the wrap at zero, so 2 after 10 gives 352, inside 345 to 355.
	/// </summary>
	[Fact]
	public void SwipeTurnsThePlayerTheWindArrowAndTheAimAndTiltsTheCamera () {
		InHole();
		Assert.NotEqual("0 m/s", Text("tuuliUiLabel"));
		Transform arrow = Find("windArrow").transform;
		float arrowY = arrow.localEulerAngles.y, tilt = camera.localEulerAngles.x;
		host.Drag("-", 200, 0);
		Assert.InRange(Find("pelaaja").transform.eulerAngles.y, 5f, 8f);
		Assert.True(Find("aimTarget").transform.position.x > 5);
		Assert.NotEqual(arrowY, arrow.localEulerAngles.y, 1);
		host.Drag("-", 0, 200);
		Assert.InRange((camera.localEulerAngles.x - tilt + 360) % 360, 345f, 355f);
		// backDownButton must refuse a tap before aiming; aiming lifts the camera to local y 15
		// and turns off throwImage's collider until backDownButton undoes both.
		Assert.False(host.Tap("backDownButton"));
		host.Tap("aimButton");
		host.Wait(1);
		Assert.Equal(15, camera.localPosition.y, 2);
		Assert.False(Find("throwImage").GetComponent<Collider>().enabled);
		host.Tap("backDownButton");
		host.Wait(1);
		Assert.True(camera.localPosition.y < 2);
		Assert.True(Find("throwImage").GetComponent<Collider>().enabled);
	}

	/// <summary>
	/// aimDistance is aimTarget's local z truncated to int; holding powerDown long enough stops it
	/// at 10, and holding powerUp stops it at aimDistanceMaximum.
	/// </summary>
	[Fact]
	public void PowerButtonsMoveTheAimTargetBetweenTenMetresAndTheMaximum () {
		InHole();
		Transform aim = Find("aimTarget").transform;
		float start = aim.localPosition.z;
		host.Press("powerDown", true);
		host.Wait(1);
		host.Press("powerDown", false);
		Assert.InRange(aim.localPosition.z, start - 30, start - 20);
		Assert.Equal((int)aim.localPosition.z, thrower.aimDistance);
		host.Press("powerDown", true);
		host.Wait(5);
		host.Press("powerDown", false);
		Assert.Equal(10, thrower.aimDistance);
		Assert.InRange(Find("aimTargetUi/kuva").transform.localScale.x, 1.9f, 2f);
		host.Press("powerUp", true);
		host.Wait(9);
		host.Press("powerUp", false);
		Assert.Equal(thrower.aimDistanceMaximum, thrower.aimDistance);
		Assert.Equal(thrower.aimDistanceMaximum, aim.localPosition.z);
	}

	/// <summary>
	/// After the restart the same slide must reach the very same zoomed position; the thrower's
	/// local z tilt of 31 to 36 degrees is the hyzer that the slider set.
	/// </summary>
	[Fact]
	public void AngleSliderMovesTheCameraInAndBackAndSetsTheHyzerOfTheThrow () {
		InHole();
		Vector3 home = camera.localPosition;
		host.Slide("angleAdjustSlider", -40);
		Vector3 zoomed = camera.localPosition;
		Assert.True(Vector3.Distance(zoomed, new Vector3(-0.25f, 1.35f, -0.5f)) < 0.2f);
		host.Wait(1);
		Assert.Equal(home, camera.localPosition);
		// a restart turns the player off and on: the slider still moves the camera once
		host.Tap("restartButton");
		host.Wait(2);
		host.Tap("introTapToPlay");
		host.Wait(3);
		host.Slide("angleAdjustSlider", -40);
		Assert.Equal(zoomed, camera.localPosition);
		host.Wait(1);
		Assert.Equal(56, Find("angleAdjustKuva").transform.localEulerAngles.z, 1);
		host.Drag("throwImage", 0, 400);
		Assert.InRange(thrower.transform.localEulerAngles.z, 31f, 36f);
	}

	/// <summary>
	/// The second InHole loads simpleaim back, so the toggle is checked and
	/// ThrowControl.angleAdjust is off.
	/// </summary>
	[Fact]
	public void SimpleAimHidesTheSliderShowsTheArcAndIsSaved () {
		InHole();
		Assert.True(Find("angleAdjustSlider").activeInHierarchy);
		host.Tap("simpleAimUitoggle");
		Assert.False(Find("angleAdjustSlider").activeInHierarchy);
		Assert.True(Find("heittokaari").activeInHierarchy);
		Assert.True(ES2.Load<bool>("simpleaim"));
		InHole();
		Assert.True(Find("simpleAimUitoggle").GetComponent<UIToggle>().value);
		Assert.False(thrower.angleAdjust);
	}

	[Fact]
	public void PuttingStyleButtonSwitchesSpinAndPushPuttAndSaves () {
		InHole();
		Assert.Equal("Push Putt", Text("puttingStyleTeksti"));
		host.Tap("puttingStyleButton");
		Assert.Equal("Spin Putt", Text("puttingStyleTeksti"));
		Assert.True(ES2.Load<bool>("spinputt"));
		host.Tap("puttingStyleButton");
		Assert.Equal("Push Putt", Text("puttingStyleTeksti"));
		Assert.False(ES2.Load<bool>("spinputt"));
	}

	/// <summary>
	/// The first lesson ends within 40 seconds and each later one within 26; each must end back in
	/// State.Peli with throwUI fully opaque.
	/// </summary>
	[Fact]
	public void FirstHoleTutorialPlaysItsLessonAndClosingSavesItDone () {
		InHole();
		Assert.True(Find("tutorialAloitusohjeIkkuna").activeInHierarchy);
		host.Tap("showTutorialButton");
		host.Wait(1);
		Assert.Equal(Peli.State.Ohje, host.peli.state);
		host.Wait(39);
		Assert.Equal(Peli.State.Peli, host.peli.state);
		Assert.Equal(1, thrower.throwUI.alpha);
		Assert.True(Find("throwImage").GetComponent<Collider>().enabled);
		host.Tap("closeTutorialButton");
		host.Wait(2);
		Assert.True(ES2.Load<bool>("tutorialdone"));
		Assert.False(Find("tutorialvalikko").activeInHierarchy);
		foreach (string lesson in new[] { "howToAimButton", "howToThrowButton" }) {
			host.Tap(lesson);
			host.Wait(1);
			Assert.Equal(Peli.State.Ohje, host.peli.state);
			host.Wait(25);
			Assert.Equal(Peli.State.Peli, host.peli.state);
			Assert.Equal(1, thrower.throwUI.alpha);
		}
	}

	/// <summary>
	/// In the saved records the second-last field is true only on the putter, which the thrower
	/// picks, and the last is false only on the midrange; kiekonNimi joins the third and fourth
	/// fields with a newline.
	/// </summary>
	[Fact]
	public void ThrowerPicksADiscForTheDistanceAndTheChosenBagDiscIsThrownNext () {
		Start();
		// the midrange out of the bag, so the bag's second disc is the list's third; the thrower picks the favourite
		ES2.Save(new List<string> { "02,putter,DX,Classic Aviar,AviarClassic_dx,175,0,ff0505,ffffff,0,1000,true,true",
			"05,midrange,400,M3,M3_400,175,1,ff0505,ffffff,0,5000,false,false", "12,driver,Star,Destroyer,Destroyer_star,175,2,ff0505,ffffff,0,5000,false,true" },
			SavedDiscs);
		InHole();
		string picked = Text("kiekonNimi");
		Assert.EndsWith(Find("kiekko").GetComponentInChildren<kiekonTiedot>().name, picked);
		Assert.Equal("DX\nClassic Aviar", picked);
		host.Tap("openMyDiscsButton");
		host.Center("Destroyer_star");
		host.Tap("useDiscButton");
		host.Wait(1);
		Assert.Equal("Star\nDestroyer", Text("kiekonNimi"));
		kiekonTiedot disc = Find("kiekko").GetComponentInChildren<kiekonTiedot>();
		Assert.Equal("Destroyer", disc.name);
		Assert.Equal(12, disc.discSpeed);
		Assert.Same(disc.distanceAnimationCurve, thrower.distanceAnimationCurve);

		// The loop throws or taps in until tulosteksti shows a result, at most eight times; field
		// 9, the one Wear reads, stays 0 on the unthrown midrange and reaches 1 or more on the
		// driver.
		host.Drag("throwImage", 0, 400);
		host.Wait(15);
		for (int i = 0; i < 8 && Text("tulosteksti") == ""; i++) {
			if (Find("tapInButton").activeInHierarchy) host.Tap("tapInButton");
			else host.Drag("throwImage", 0, 300);
			host.Wait(10);
		}
		Assert.NotEqual("", Text("tulosteksti"));
		Assert.Equal("0", Discs()[1].Split(',')[9]);
		Assert.True(float.Parse(Discs()[2].Split(',')[9]) >= 1);
	}
}
