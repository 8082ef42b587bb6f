/*
 * Works the main menu through the test host: hole and round info, handedness, the disc shop, the
 * bag, skills and settings. Calling Start again on the same save folder shows that what was saved
 * loads back, and an ES2 save before a restart sets up a starting state. The coin sums begin from
 * a fresh save's 2000, as 2000 − 900 = 1100 and 2000 − 500 = 1500 below show.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	static bool On (string name) { return Find(name).activeInHierarchy; }

	[Fact]
	public void ChoosingAHoleShowsItsInfo () {
		Start();
		// hole_0_1 is not yet open on a fresh save, so its tap must be refused and holeTiedot must
		// stay hidden.
		Assert.False(host.Tap("hole_0_1/nappi"));
		Assert.False(On("holeTiedot"));
		host.Tap("hole_1_0/nappi");
		Assert.Equal("Lakeside", Text("pelaajavalikkoHoleRata"));
		Assert.Equal("Hole 1", Text("pelaajavalikkoHole"));
		Assert.Equal("tahdet_0", Find("pelaajavalikkoTahdet").GetComponent<UISprite>().spriteName);
		Assert.Equal("Hole 1\nPar " + SceneBuilder.Par(1, 0), Text("introvalikkoVayla"));
		Assert.True(On("startHoleNappi"));
		Assert.False(On("startRoundNappi"));
	}

	[Fact]
	public void ChoosingARoundShowsItsInfo () {
		Start();
		host.Tap("round_1");
		Assert.Equal("9 Holes", Text("pelaajavalikkoRoundHoles"));
		Assert.Equal("", Text("pelaajavalikkoRoundRecord"));
		Assert.StartsWith("Lakeside\n", Text("tuloksettaulukkoRata"));
		Assert.True(On("startRoundNappi"));
		Assert.False(On("startHoleNappi"));
	}

	/// <summary>
	/// A local x scale of -1 is the mirroring; the restart loads the choice back, and closing the
	/// hand tutorial saves handtutorialdone.
	/// </summary>
	[Fact]
	public void HandednessMirrorsThePlayerAndTheTutorialCloses () {
		Start();
		host.Tap("handednessButton");
		Assert.Equal("Left handed", Text("pelaajakatisyys"));
		Assert.Equal(-1, Find("pelaaja").transform.localScale.x);
		Start();
		Assert.Equal("Left handed", Text("pelaajakatisyys"));
		host.Tap("hand_right");
		host.Wait(1);
		host.Tap("closeHandTutorialButton");
		host.Wait(3);
		Assert.Equal("Right handed", Text("pelaajakatisyys"));
		Assert.False(On("katisyysvalikko"));
		Assert.True(ES2.Load<bool>("handtutorialdone"));
	}

	[Fact]
	public void BuyingADiscTakesTheCoinsAndAddsItToTheBag () {
		Start();
		host.Tap("discShopButton");
		host.Wait(1);
		Assert.False(On("pelaajavalikko"));
		host.Tap("Destroyer_star");
		Assert.Equal("900", Text("ostaKiekkoNappi/hintateksti"));
		host.Tap("color_red");
		Assert.Equal(new Color32(255, 5, 5, 255), (Color32)Find("kiekontiedotKiekkoTransform/Destroyer_star/kuva").GetComponent<UISprite>().color);
		// Only the first buy may go through, and the saved record writes the chosen colour in
		// upper case, as FF0505.
		Assert.True(host.Tap("ostaKiekkoNappi"));
		Assert.False(host.Tap("ostaKiekkoNappi"));
		host.Wait(1);
		Assert.Equal("1100", Text("kolikotLabel"));
		Assert.False(On("kiekkokauppavalikko"));
		Assert.NotNull(Find("kiekotUiGrid/Destroyer_star"));
		Assert.Contains("12,driver,Star,Destroyer,Destroyer_star,175,1,FF0505,FFFFFF,0,5000,false,true", Discs());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WithoutEnoughCoinsNothingIsBought () {
		Start();
		// The restart loads the 800 coins, which are too few for Nuke_z, so the coins, the single
		// starting disc and the open kiekontiedotvalikko all stay.
		ES2.Save(800, "kolikot?encrypt=true&password=kolikot");
		Start();
		host.Tap("discShopButton");
		host.Tap("Nuke_z");
		host.Tap("ostaKiekkoNappi");
		host.Wait(1);
		Assert.Equal("800", Text("kolikotLabel"));
		Assert.Single(Discs());
		Assert.True(On("kiekontiedotvalikko"));
	}

	[Fact]
	public void MyDiscsShowsTheBagAndItsTogglesAreSaved () {
		Start();
		host.Tap("hole_0_0/nappi");
		host.Tap("openMyDiscsButton");
		Assert.False(On("holeTiedot"));
		Assert.True(On("pelaajavalikko"));
		string disc = Find("kiekotUiGrid").transform.GetChild(0).name;
		host.Tap(disc + "/favourite");
		host.Tap(disc + "/bag");
		// The record's last two fields are favourite and bag, so the two taps leave it ending in
		// True,False.
		Assert.EndsWith(",True,False", Discs()[0]);
		Start();
		Assert.True(Find(disc + "/favourite").GetComponent<UIToggle>().value);
		Assert.False(Find(disc + "/bag").GetComponent<UIToggle>().value);
	}

	/// <summary>
	/// One tap costs 500 and raises the saved level to 26, shown as 0.26 on the bar; the remaining
	/// 1500 pays for only three of the next four taps, so the level stops at 29 and the coins at 0.
	/// </summary>
	[Theory]
	[InlineData("power")]
	[InlineData("technique")]
	[InlineData("putting")]
	public void ASkillCostsCoinsUntilTheyRunOut (string skill) {
		Start();
		host.Tap(skill + "Nappi");
		Assert.Equal("1500", Text("kolikotLabel"));
		Assert.Equal(26, ES2.Load<int>(skill + "?encrypt=true&password=" + skill));
		Assert.Equal(0.26f, Find(skill + "Palkki").GetComponent<UIProgressBar>().value, 3);
		for (int i = 0; i < 4; i++) host.Tap(skill + "Nappi");
		Assert.Equal("0", Text("kolikotLabel"));
		Assert.Equal(29, ES2.Load<int>(skill + "?encrypt=true&password=" + skill));
	}

	/// <summary>
	/// At 49 the price is 500; buying level 50 raises it to 1000, and buying 51 at that price
	/// leaves 2000 − 500 − 1000 = 500.
	/// </summary>
	[Fact]
	public void TheSkillPriceStepsUpAtFifty () {
		Start();
		ES2.Save(49, "power?encrypt=true&password=power");
		Start();
		Assert.Equal("500", Text("powerNappi/hintateksti"));
		host.Tap("powerNappi");
		Assert.Equal("1000", Text("powerNappi/hintateksti"));
		host.Tap("powerNappi");
		Assert.Equal("500", Text("kolikotLabel"));
		Assert.Equal(51, ES2.Load<int>("power?encrypt=true&password=power"));
	}

	/// <summary>
	/// Turning music back on saves true and brings the playlist volume back to 1, after the restart
	/// had kept it at 0.
	/// </summary>
	[Fact]
	public void SettingsFlipAreSavedAndSetTheVolumes () {
		Start();
		bool metric = Find("metricSystemUitoggle").GetComponent<UIToggle>().value;
		foreach (string t in new[] { "metricSystemUitoggle", "musicUitoggle", "soundeffectsUitoggle" }) host.Tap(t);
		Assert.Equal(!metric, ES2.Load<bool>("metricsystem"));
		Assert.Equal(0, MasterAudio.PlaylistMasterVolume);
		Assert.Equal(0, MasterAudio.MasterVolumeLevel);
		Start();
		Assert.False(Find("musicUitoggle").GetComponent<UIToggle>().value);
		Assert.False(Find("soundeffectsUitoggle").GetComponent<UIToggle>().value);
		Assert.Equal(!metric, Find("metricSystemUitoggle").GetComponent<UIToggle>().value);
		Assert.Equal(0, MasterAudio.PlaylistMasterVolume);
		host.Tap("musicUitoggle");
		Assert.True(ES2.Load<bool>("music"));
		Assert.Equal(1, MasterAudio.PlaylistMasterVolume);
	}
}
