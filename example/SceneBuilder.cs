using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using PigeonCoopToolkit.AllTheTags;

// Builds what the Unity scenes held: the menu scene, the hole scenes and the prefab assets.
public static class SceneBuilder {

	/// <summary>
	/// UiLayer holds the colliders of clickable objects. The fairway and tree layers feed the layer
	/// masks set in BuildMenu: 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512.
	/// </summary>
	public const int UiLayer = 5, FairwayLayer = 8, TreeLayer = 9;
	/// <summary>
	/// Reflection only touches types from the game's assembly. Wire stops climbing base types when
	/// it leaves this assembly, so engine and NGUI base fields are never filled.
	/// </summary>
	public static readonly Assembly Game = typeof(Peli).Assembly;
	/// <summary>
	/// DeclaredOnly makes each GetFields or GetField call see only one type's own members, which is
	/// why Wire, Set and Clickable walk BaseType themselves.
	/// </summary>
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	// prefab, name, plastic, type, speed, glide, turn, fade, price, maker
	public static readonly string[] Discs = {
		"AviarClassic_dx,Classic Aviar,DX,putter,2,3,0,1,400,Innova", "RocPlus_champion,Roc Plus,Champion,midrange,4,4,0,3,700,Innova",
		"Destroyer_star,Destroyer,Star,driver,12,5,-1,3,900,Innova", "Buzzz_z,Buzzz,Z,midrange,5,4,-1,1,700,Discraft",
		"Nuke_z,Nuke,Z,driver,13,5,-1,3,900,Discraft", "Claymore_opto,Claymore,Opto,midrange,5,5,0,2,700,Latitude 64",
		"River_opto,River,Opto,driver,7,7,-1,1,800,Latitude 64", "P2_d,P2,D-Line,putter,2,3,0,1,400,Discmania",
		"MD2_c,MD2,C-Line,midrange,4,5,0,2,700,Discmania", "PD2_c,PD2,C-Line,driver,12,4,0,3,900,Discmania",
		"M3_400,M3,400,midrange,5,5,0,1,700,Prodigy", "Warship_vip,Warship,VIP,midrange,6,5,0,1,700,Westside",
		"Navigator_priority,Navigator,Priority,midrange,5,4,0,1,700,Dynamic Discs", "Midari_premium,MIDARi,Premium,midrange,5,5,-1,1,700,Yikun"
	};
	/// <summary>
	/// The number of courses sets how many course scenes and rata_ objects are built (4 × 9 holes).
	/// Each leaderboard name comes from the course name, e.g. "Forest Park" → "forestpark_am".
	/// </summary>
	public static readonly string[] Courses = { "Greenhill", "Lakeside", "Forest Park", "Highlands" };
	/// <summary>
	/// Each row is a colour name and two hex strings: InfoCard turns the first into the colour of a
	/// picker's kuva and the second into its pieniStamp.
	/// </summary>
	static readonly string[,] Colors = { { "red", "ff0505", "ffffff" }, { "yellow", "ffff00", "005000" }, { "green", "00ff00", "ffffff" }, { "orange", "ff9600", "ffffff" } };

	// keys (time, value, ...) of the inspector's curves, by field name
	static readonly Dictionary<string, float[]> curves = new Dictionary<string, float[]> {
		{ "reachThrowPower", new float[] { 0, 1, 1, 1 } }, { "smoothThrowPower", new float[] { 0, 1, 300, 1 } },
		{ "optimalPuttPower", new float[] { 0, 3, 2, 5, 5, 8.5f, 10, 13, 15, 17 } },
		{ "optimalPutterPower", new float[] { 0, 0, 60, 20, 120, 40 } }, { "optimalMidrangePower", new float[] { 0, 0, 80, 20, 160, 40 } },
		{ "optimalFairwaydriverPower", new float[] { 0, 0, 100, 20, 200, 40 } }, { "optimalDriverPower", new float[] { 0, 0, 120, 20, 240, 40 } },
		{ "optimalThrowPower", new float[] { 0, 5, 50, 20, 100, 29, 150, 36, 200, 42 } }, { "distanceAnimationCurve", new float[] { 10, 35, 20, 70, 35, 120 } },
		{ "liftAnimationCurve", new float[] { -90, 0, -30, -0.4f, -15, 0.6f, -10, 1, 0, 1.25f, 10, 1.6f, 25, 1.8f, 45, 1.1f, 90, 0 } },
		{ "dragAnimationCurve", new float[] { -90, 0.6f, -30, 0.1f, 0, 0.02f, 30, 0.1f, 90, 0.6f } }, { "rollAnimationCurve", new float[] { -30, 0, 30, 0 } },
		{ "aviar", new float[] { -30, 0, 30, 0 } }, { "putterLift", new float[] { -30, -0.6f, 0, 0.6f, 25, 1.6f, 90, 0 } },
		{ "putterDrag", new float[] { -90, 1, -30, 0.08f, 0, 0.04f, 30, 0.08f, 90, 1 } }
	};
	// fields the code fills itself (found by tag or lookup): left empty
	static readonly HashSet<string> skip = new HashSet<string> { "kori", "tuuli", "kierrosvalmisKamera", "kiekontiedot" };
	// objects placed inside another of the scene's objects (field or class name -> container)
	static readonly Dictionary<string, string> under = new Dictionary<string, string> {
		{ "angleAdjustSlider", "angleAdjustUiwidget" }, { "puttingStyleTeksti", "puttingStyle" }, { "laskeutumispaikkaTeksti", "laskeutumispaikkaUiwidget" },
		{ "releaseTeksti", "release" }, { "heittonumeroTeksti", "heittonumeroIlmoitus" }, { "heittonumeroDistance", "heittonumeroIlmoitus" },
		{ "tulosIlmoitusTeksti", "tulosIlmoitus" }, { "introvalikkoRata", "introvalikko" }, { "introvalikkoVayla", "introvalikko" },
		{ "introvalikkoTulos", "introvalikko" }, { "introvalikkoScore", "introvalikko" }, { "introTapToPlay", "introvalikko" },
		{ "tulosteksti", "tulosvalikko" }, { "tulostausta", "tulosvalikko" }, { "tulostahdet", "tulosvalikko" }, { "tuloskolikot", "tulosvalikko" },
		{ "tuloskolikkomaara", "tuloskolikot" }, { "tulosTapToSkip", "tulosvalikko" }, { "tuloksettaulukkoRata", "tuloksettaulukko" },
		{ "tuloksetkolikkomaara", "tuloksettaulukko" }, { "tuloksetBackToMenuNappi", "tuloksettaulukko" }, { "katisyysvalikkotausta", "katisyysvalikko" }, { "katisyysvalikkoOhjeikkuna", "katisyysvalikko" },
		{ "katisyysvalikkoJatkoohjeikkuna", "katisyysvalikko" }, { "katisyysvalikkoJatkoohjeNuoli", "katisyysvalikko" },
		{ "closeHandTutorialButton", "katisyysvalikko" }, { "showTutorialButton", "tutorialAloitusohjeIkkuna" },
		{ "closeTutorialButton", "tutorialAloitusohjeJatkoikkuna" }, { "tutorialAloitusohjeIkkuna", "tutorialvalikko" }, { "tutorialAloitusohjeJatkoikkuna", "tutorialvalikko" },
		{ "restartButton", "pelivalikko" }, { "backToMenuButton", "pelivalikko" }, { "aimButton", "pelivalikko" }, { "backDownButton", "pelivalikko" },
		{ "puttingStyleButton", "pelivalikko" }, { "howToAimButton", "pelivalikko" }, { "howToThrowButton", "pelivalikko" }, { "tapInButton", "pelivalikko" },
		{ "backFromLeaderboardNappi", "leaderboardvalikko" }, { "pelaajavalikkoHoleRata", "holeTiedot" }, { "pelaajavalikkoHole", "holeTiedot" },
		{ "pelaajavalikkoTahdet", "holeTiedot" }, { "pelaajavalikkoRoundRata", "roundTiedot" }, { "pelaajavalikkoRoundHoles", "roundTiedot" },
		{ "pelaajavalikkoRoundRecord", "roundTiedot" }, { "holeTiedot", "pelaajavalikko" }, { "roundTiedot", "pelaajavalikko" }
	};
	// fields that hold another component of an object the scene already names
	static readonly Dictionary<string, string> alias = new Dictionary<string, string> {
		{ "startHoleNappiUiwidget", "startHoleNappi" }, { "startRoundNappiUiwidget", "startRoundNappi" }, { "throwImageUipanel", "throwImage" },
		{ "throwImageCollider", "throwImage" }, { "tapInNappi", "tapInButton" }, { "aimButtonUp", "aimButton" }, { "aimButtonDown", "backDownButton" },
		{ "tulostaptoskip", "tulosTapToSkip" }, { "usediscNappi", "useDiscButton" }, { "kiekkoValintaNappi", "openMyDiscsButton" }
	};
	// objects the scene held inactive at the start
	static readonly string[] hidden = {
		"kiekkokauppavalikko", "kiekontiedotvalikko", "leaderboardvalikko", "leaderboardGameservicesPopup", "latausruutu", "valikkoonruutu",
		"introvalikko", "pelivalikko", "tutorialvalikko", "optionspopup", "howtoplaypopup", "tuloksettaulukko", "buyDiscEffect", "star1Effect",
		"star2Effect", "star3Effect", "startHoleNappi", "startRoundNappi", "tapInButton", "ruutuCollider", "holeTiedot", "roundTiedot", "tuuli01",
		"tutorialAloitusohjeJatkoikkuna", "tutorialIcon"
	};
	// widgets the scene held at alpha 0: the code fades them in when it shows them
	static readonly string[] faded = { "backDownButton", "tulosvalikko", "tulosTapToSkip", "useDiscButton" };
	// classes that only live on the prefabs
	static readonly HashSet<string> prefabOnly = new HashSet<string> { "discColor", "discInfoButton", "discInfoViewButton", "UIToggleFavourite", "UIToggleBag" };

	/// <summary>
	/// Objects shared by field name: Share writes entries, Make reads them for shared fields, and a
	/// later entry under the same name replaces an earlier one.
	/// </summary>
	static Dictionary<string, GameObject> named;
	/// <summary>
	/// Components that answer any field of their type. Make takes the first entry that is an
	/// instance of the field's type, so the order of this list matters when types overlap.
	/// </summary>
	static List<Component> singletons;
	/// <summary>
	/// Components waiting for Wire. It is null outside BuildMenu, so Add queues nothing while
	/// prefabs, holes or the test field are built.
	/// </summary>
	static Queue<Component> todo;

	/// <summary>
	/// e.g. rata 2, vayla 5 gives "rata2_vayla5".
	/// </summary>
	public static string SceneName (int rata, int vayla) { return "rata" + rata + "_vayla" + vayla; }
	/// <summary>
	/// Par is 4 when (vayla + rata) % 3 == 2, otherwise 3. For hole numbers 0..8 that is true for
	/// exactly three holes, so every course's par is 6·3 + 3·4 = 30. Example: rata 2, vayla 0 → 2 →
	/// par 4.
	/// </summary>
	public static int Par (int rata, int vayla) { return (vayla + rata) % 3 == 2 ? 4 : 3; }

	// scene builders and prefab assets; call after EngineHost.Reset
	public static void Register () {
		// 4 courses × 9 holes gives 36 hole scenes.
		for (int c = 0; c < Courses.Length; c++)
			for (int h = 0; h < 9; h++) {
				// A C# for loop shares one variable across all its iterations. Without these
				// per-iteration copies, every lambda would build with the final values c = 4 and h
				// = 9.
				int cc = c, hh = h;
				EngineHost.RegisterScene(SceneName(c, h), () => BuildHole(cc, hh));
			}
		// A negative rata makes BuildHole build the range.
		EngineHost.RegisterScene("range", () => BuildHole(-1, 0));
		// Each disc row becomes five resources, all keyed by its prefab name a[0].
		foreach (string d in Discs) {
			string[] a = d.Split(',');
			Asset("Prefabs/kiekot/" + a[0], DiscModel(a));
			Asset("Prefabs/kiekot/_valinta/" + a[0], Card(a[0], null, "kuva", "stamp"));
			Asset("Prefabs/kiekot/_tiedot/" + a[0], InfoCard(a));
			Asset("Prefabs/kiekot/_ui/" + a[0], BagCard(a[0]));
			Asset("Prefabs/kiekot/_kauppa/" + a[0], ShopItem(a[0]));
		}
		GameObject kauppa = Card("kauppa", null, "kuva");
		Add(kauppa, typeof(discShopButton));
		Asset("Prefabs/kiekot/_ui/kauppa", kauppa);
		EngineHost.RegisterResource("Sounds/chainHit", new AudioClip { name = "chainHit" });
	}

	// ---------- the menu scene ----------

	public static Peli BuildMenu (bool range) {
		// BuildMenu starts from fresh state on every call. Wire, Make, Parent and Share all rely
		// on these three collections.
		named = new Dictionary<string, GameObject>();
		singletons = new List<Component>();
		todo = new Queue<Component>();
		// Physics ignores collisions between default-layer bodies, such as the disc, and colliders
		// on the UI layer.
		Physics.IgnoreLayerCollision(0, UiLayer);

		// the player first: ThrowControl starts before Peli, which calls it
		// the animated player is the thrower's `player` and Peli's `pelaaja`: placed on the tee, walks to the disc,
		// turns to aim; the thrower, hand, camera and aim target go with it
		GameObject pelaaja = Root("pelaaja", typeof(Animator), typeof(MeshRenderer), typeof(LookAtConstraint));
		pelaaja.GetComponent<LookAtConstraint>().enabled = false;
		// The thrower object carries both the "Thrower" tag and the ThrowControl component.
		GameObject thrower = Obj("Thrower", pelaaja, typeof(ThrowControl));
		thrower.tag = "Thrower";
		thrower.transform.localPosition = new Vector3(0, 1, 0);
		GameObject hand = Obj("discInHand", pelaaja);
		hand.transform.localPosition = new Vector3(0.25f, 1.1f, 0.3f);
		// The disc starts kinematic, with its kiekko component disabled.
		GameObject disc = Obj("kiekko", hand, typeof(Rigidbody), typeof(DontGoThroughThings), typeof(kiekko));
		disc.GetComponent<Rigidbody>().isKinematic = true;
		disc.GetComponent<kiekko>().enabled = false;
		// The two box colliders have the same size but face different ways: 0.21 × 0.03 × 0.21
		// lies flat, while 0.03 × 0.21 × 0.21 stands on its edge.
		Obj("colliders", disc, typeof(BoxCollider)).transform.localScale = new Vector3(0.21f, 0.03f, 0.21f);
		Obj("rollerColliders", disc, typeof(BoxCollider)).transform.localScale = new Vector3(0.03f, 0.21f, 0.21f);
		Obj("trail", disc, typeof(TrailRenderer));
		// The hand disc uses the model of the fourth row. It has to be switched on because Root
		// builds models inactive.
		GameObject model = DiscModel(Discs[3].Split(','));
		model.transform.SetParent(disc.transform, false);
		model.SetActive(true);
		// kiekontiedot is in `skip`, so Wire leaves it alone and it is set here by hand.
		Set(disc.GetComponent<kiekko>(), "kiekontiedot", model.GetComponent<kiekonTiedot>());
		GameObject cam = Obj("targetCamera", pelaaja, typeof(Camera), typeof(SmoothLookAtConstraint));
		cam.transform.localPosition = new Vector3(-0.75f, 1.5f, -2);
		cam.GetComponent<SmoothLookAtConstraint>().target = disc.transform;
		GameObject aim = Obj("aimTarget", pelaaja);
		GameObject projector = Obj("projector", aim, typeof(Projector));
		// The layer is set before the children are made, so nuoli and tahtain inherit UiLayer
		// through Obj.
		GameObject throwImage = Obj("throwImage", thrower, typeof(UIPanel), typeof(BoxCollider), typeof(UnitHUD));
		throwImage.layer = UiLayer;
		Obj("nuoli", throwImage, typeof(UISprite));
		Obj("tahtain", throwImage, typeof(UISprite));
		GameObject aimUi = Obj("aimTargetUi", thrower, typeof(UnitHUD));
		aimUi.GetComponent<UnitHUD>().target = aim.transform;
		Obj("kuva", aimUi, typeof(UISprite));
		GameObject powerButtons = Obj("powerButton", thrower);
		foreach (string n in new[] { "powerUp", "powerDown" }) {
			// Both power buttons point at the same aim target, projector and aim UI.
			var b = (powerButton)Add(Obj(n, powerButtons), typeof(powerButton));
			b.aimTarget = aim.transform;
			b.aimProjector = projector.GetComponent<Projector>();
			b.aimTargetUi = aimUi.transform;
		}
		Obj("tuuliNuoli", thrower, typeof(MeshRenderer));
		// Share registers these objects under every field name Wire will meet, e.g. "pelaaja" and
		// "player". Any shared field of that name then gets this object instead of a new one. This
		// must happen before WireAll.
		Share(pelaaja, "pelaaja", "player"); Share(hand, "discInHand"); Share(disc, "kiekko", "kiekkoTransform");
		Share(disc.transform.Find("trail").gameObject, "kiekkoTrail"); Share(disc.transform.Find("colliders").gameObject, "kiekkoCollider");
		Share(disc.transform.Find("rollerColliders").gameObject, "rollerCollider"); Share(cam, "targetCamera", "pelaajakamera");
		Share(aim, "aimTarget"); Share(throwImage, "throwImage"); Share(aimUi, "aimTargetUi"); Share(powerButtons, "powerButton");
		Share(thrower.transform.Find("tuuliNuoli").gameObject, "tuuliNuoli");

		GameObject peliGo = Root("Peli", typeof(Peli));
		var peli = peliGo.GetComponent<Peli>();
		// Peli's range flag is set from BuildMenu's argument.
		peli.range = range;
		GameObject valikotGo = Obj("Valikot", peliGo, typeof(Valikot));
		GameObject kiekotGo = Obj("Kiekot", peliGo, typeof(Kiekot));
		GameObject lbGo = Obj("Leaderboard", peliGo, typeof(Leaderboard));
		// Any field typed as one of these classes, or as a base of one, gets this instance.
		// WireAll also wires only these components with sharing on.
		singletons.AddRange(new Component[] { thrower.GetComponent<ThrowControl>(), disc.GetComponent<kiekko>(), peli,
			valikotGo.GetComponent<Valikot>(), kiekotGo.GetComponent<Kiekot>(), lbGo.GetComponent<Leaderboard>() });

		// menu panels the code looks into
		GameObject valikko = Obj("valikko", valikotGo, typeof(UIPanel));
		GameObject ratavalinta = Obj("ratavalinta", valikko, typeof(UIPanel));
		GameObject pelaajavalikko = Obj("pelaajavalikko", valikotGo, typeof(UIPanel));
		GameObject kiekotvalikko = Obj("kiekotvalikko", pelaajavalikko, typeof(UIPanel), typeof(SpringPanel));
		GameObject grid = Obj("kiekotUiGrid", kiekotvalikko, typeof(UIGrid), typeof(UICenterOnChild));
		grid.GetComponent<UIGrid>().cellWidth = 250;
		GameObject kauppa = Obj("kiekkokauppavalikko", valikotGo, typeof(UIPanel));
		// Each list gets a panel and a grid, e.g. "putterit" becomes a UIPanel "putteritUipanel"
		// with a UIGrid child "putterit", each shared under its own name.
		foreach (string n in new[] { "putterit", "midranget", "driverit" })
			Share(Obj(n, Share(Obj(n + "Uipanel", kauppa, typeof(UIPanel)), n + "Uipanel"), typeof(UIGrid)), n);
		GameObject tiedot = Obj("kiekontiedotvalikko", valikotGo, typeof(UIPanel));
		Obj("kiekontiedotKiekkoTransform", tiedot);
		Obj("ostaKiekkoNappi", tiedot, typeof(buyDiscButton));
		Share(valikko, "valikko"); Share(ratavalinta, "ratavalinta"); Share(pelaajavalikko, "pelaajavalikko");
		Share(kiekotvalikko, "kiekotvalikko", "kiekotvalikkoSpringpanel");
		// One grid answers four different field names.
		Share(grid, "kiekotUiGrid", "kiekotvalikkoUigrid", "centeronchild", "kiekkoValintaUiCenterOnChild");
		Share(kauppa, "kiekkokauppavalikko"); Share(tiedot, "kiekontiedotvalikko");
		Share(tiedot.transform.Find("kiekontiedotKiekkoTransform").gameObject, "kiekontiedotKiekkoTransform");
		Share(tiedot.transform.Find("ostaKiekkoNappi").gameObject, "ostaKiekkoNappi");

		// courses, holes and their buttons
		peli.radat = new List<Peli.rataArray>();
		// For each course: a widget under ratavalinta with a lock, a rounds label, a round button,
		// a leaderboard button and nine holes.
		for (int c = 0; c < Courses.Length; c++) {
			GameObject rata = Obj("rata_" + c, ratavalinta, typeof(UIWidget));
			GameObject lukko = Obj("lukko", rata, typeof(UIWidget));
			// kierrostulokset starts as five scores of 100. The course par starts at 0 and is
			// summed per hole below.
			var r = new Peli.rataArray { numero = c, nimi = Courses[c], leaderboardNimi = Courses[c].Replace(" ", "").ToLower() + "_am", vaylat = 9,
				lukko = lukko.GetComponent<UIWidget>(), lukkokuva = (UISprite)Add(Obj("kuva", lukko), typeof(UISprite)),
				kierrostulokset = new List<int> { 100, 100, 100, 100, 100 }, myRounds = (UILabel)Add(Obj("myRounds", rata), typeof(UILabel)),
				levelit = new List<Peli.levelArray>() };
			((playRoundButton)Add(Obj("round_" + c, rata), typeof(playRoundButton))).courseNumber = c;
			var lb = (openLeaderboardNappi)Add(Obj("leaderboard_" + c, rata), typeof(openLeaderboardNappi));
			lb.rataNumero = c;
			lb.leaderboardNimi = r.leaderboardNimi;
			for (int h = 0; h < 9; h++) {
				GameObject level = Obj("hole_" + c + "_" + h, rata);
				Obj("tahdet", level, typeof(UISprite));
				Obj("kuva", Obj("lukko", level, typeof(UIWidget)), typeof(UISprite));
				// the hole's button is its `nappi`, the widget Peli hides on a locked hole
				var b = (playHoleButton)Add(Obj("nappi", level, typeof(UIWidget)), typeof(playHoleButton));
				b.courseNumber = c;
				b.holeNumber = h;
				// The hole's lukko and nappi widgets are found again by the names just given to
				// them.
				r.levelit.Add(new Peli.levelArray { numero = h, par = Par(c, h), kolikot1 = 200, kolikot2 = 500, level = level.transform,
					scene = SceneName(c, h), lukko = level.transform.Find("lukko").GetComponent<UIWidget>(), nappi = level.transform.Find("nappi").GetComponent<UIWidget>() });
				// Summed over nine holes this gives 30 for every course.
				r.par += Par(c, h);
			}
			peli.radat.Add(r);
		}
		// palkintoArray is a non-public nested type, so both the list and its items are made by
		// reflection, with nonPublic set to true.
		Type prize = typeof(Peli).GetNestedType("palkintoArray", BindingFlags.NonPublic);
		IList prizes = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(prize));
		// The prizes alternate coins and discs, and kolikot grows by 500: i = 0 is coins 500, i =
		// 1 a disc with 1000, i = 2 coins 1500, i = 3 a disc with 2000.
		for (int i = 0; i < 4; i++) {
			object p = Activator.CreateInstance(prize, true);
			Set(p, "kuva", Obj("palkinto_" + i, peliGo).transform);
			Set(p, "kolikkopalkinto", i % 2 == 0);
			Set(p, "kolikot", 500 * (i + 1));
			Set(p, "kiekkopalkinto", i % 2 == 1);
			prizes.Add(p);
		}
		Set(peli, "palkinnot", prizes);
		// Each skill button is shared as e.g. "powerNappi" before wiring, and its skillButton gets
		// the matching "skill" string.
		foreach (var s in new[] { "power", "technique", "putting" }) Set(Add(Share(Obj(s + "Nappi", peliGo), s + "Nappi"), typeof(skillButton)), "skill", s);

		// the shop's manufacturers and discs
		var kiekot = kiekotGo.GetComponent<Kiekot>();
		// Manufacturers are grouped by column 9 in row order. Resources.Load only finds the shop
		// prefabs if Register has already run.
		kiekot.valmistajat = new List<Kiekot.Valmistajat>();
		foreach (string d in Discs) {
			string[] a = d.Split(',');
			var m = kiekot.valmistajat.Find(v => v.valmistaja == a[9]);
			if (m == null) kiekot.valmistajat.Add(m = new Kiekot.Valmistajat { valmistaja = a[9], kiekot = new List<Kiekot.kauppakiekotArray>() });
			m.kiekot.Add(new Kiekot.kauppakiekotArray { kiekko = (GameObject)Resources.Load("Prefabs/kiekot/_kauppa/" + a[0]), type = a[3] });
		}
		// Wire would give these LayerMask fields nothing useful, so they are set here: the fairway
		// mask is 256 and the tree mask 512.
		Set(disc.GetComponent<kiekko>(), "oblayermask", (LayerMask)(1 << FairwayLayer));
		Set(thrower.GetComponent<ThrowControl>(), "oblayermask", (LayerMask)(1 << FairwayLayer));
		Set(thrower.GetComponent<ThrowControl>(), "uusiheittolayermask", (LayerMask)(1 << FairwayLayer));
		Set(thrower.GetComponent<ThrowControl>(), "puuntakanalayermask", (LayerMask)(1 << TreeLayer));

		// The keep object lists the Peli and player roots for its dontdestroyonload component.
		GameObject keep = Root("dontdestroyonload", typeof(dontdestroyonload));
		keep.GetComponent<dontdestroyonload>().gameobject = new[] { peliGo, pelaaja };

		// Enqueue queues every game component in the two trees. While WireAll runs, components
		// that Make adds are queued by Add too, so wiring keeps going until no component is left.
		Enqueue(pelaaja); Enqueue(peliGo);
		WireAll();

		// rows of the tables, and the buttons nobody's field holds
		for (int i = 0; i < 10; i++) {
			// The tables below rely on the first WireAll having created and shared objects under
			// these names; the dictionary lookup throws otherwise.
			GameObject row = Obj("kierros_" + i, named["tuloksettaulukko"]);
			// Row 0 is the course total, with no birdie or bogey objects. Rows 1..9 are the holes.
			peli.kierrosTulosTaulukko.Add(new Peli.kierrosTulosTaulukkoArray { par = (UILabel)Add(Obj("par", row), typeof(UILabel)),
				tulos = (UILabel)Add(Obj("tulos", row), typeof(UILabel)), birdie = i > 0 ? Obj("birdie", row) : null, bogey = i > 0 ? Obj("bogey", row) : null });
			// i = 0 shows the course par 30. i = 3 shows hole 2 of course 0: (2 + 0) % 3 = 2, so
			// par 4.
			peli.kierrosTulosTaulukko[i].par.text = (i == 0 ? peli.radat[0].par : peli.radat[0].levelit[i - 1].par).ToString();
			NGUITools.SetActive(peli.kierrosTulosTaulukko[i].birdie, false); // row 0, the total, has no marks
			NGUITools.SetActive(peli.kierrosTulosTaulukko[i].bogey, false);
		}
		var leaderboard = lbGo.GetComponent<Leaderboard>();
		// Builds 100 leaderboard rows, each with its "oma" marker hidden.
		for (int i = 0; i < 100; i++) {
			GameObject row = Obj("rivi_" + i, named["leaderboardvalikko"]);
			leaderboard.leaderboardarray.Add(new Leaderboard.leaderboardArray { rivi = row, player = (UILabel)Add(Obj("player", row), typeof(UILabel)),
				tulos = (UILabel)Add(Obj("tulos", row), typeof(UILabel)), oma = Obj("oma", row) });
			leaderboard.leaderboardarray[i].oma.SetActive(false);
		}
		foreach (string hnd in new[] { "left", "right" })
			((tutorialSelectHandButton)Add(Obj("hand_" + hnd, named["katisyysvalikko"]), typeof(tutorialSelectHandButton))).hand = hnd;
		// The button components are added to objects wiring already made, so Add queues them for
		// the second WireAll.
		Add(named["tapInButton"], typeof(tapInButton));
		// buttons on the widgets the code fades
		Add(named["aimButton"], typeof(aimButton));
		Add(named["backDownButton"], typeof(backDownButton));
		Add(named["tulosTapToSkip"], typeof(tulosTapToSkip));
		Add(named["useDiscButton"], typeof(useDiscButton));
		Add(named["openMyDiscsButton"], typeof(openMyDiscsButton));
		// and the menu's own, on its top bar
		Add(Obj("openMyDiscsButton", named["ylavalikko"]), typeof(openMyDiscsButton));
		// Every clickable, non-abstract MonoBehaviour type of the game that isn't prefab-only and
		// isn't on any object yet gets an object named after the type. It goes under its `under`
		// container, or under Valikot, and Add gives it a collider on the UI layer.
		foreach (Type t in Game.GetTypes())
			if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && Clickable(t) && !prefabOnly.Contains(t.Name)
				&& !EngineHost.Objects.Any(g => g.GetComponent(t) != null))
				Obj(t.Name, Parent(t.Name, valikotGo), t);
		// These buttons are moved under pelivalikko only after everything exists, keeping their
		// local placement.
		foreach (string n in new[] { "tapInButton", "aimButton", "backDownButton" }) named[n].transform.SetParent(named["pelivalikko"].transform, false);
		Add(named["tuloksetBackToMenuNappi"], typeof(backToMenuButton));
		// This relies on the loop above having made an object named after this type.
		FindIn(valikotGo, "openRatingLeaderboardButton").GetComponent<openRatingLeaderboardButton>().leaderboardNimi = "rating";
		// A second pass wires every component queued since the first.
		WireAll();
		// Objects are hidden only after wiring, and only those that were actually made.
		foreach (string n in hidden) if (named.ContainsKey(n)) named[n].SetActive(false);
		// At alpha 0, Host's Touchable refuses taps on these widgets until the code fades them in.
		foreach (string n in faded) named[n].GetComponent<UIRect>().alpha = 0;

		// Activating the roots last lets their components wake with every field already filled.
		pelaaja.SetActive(true);
		peliGo.SetActive(true);
		keep.SetActive(true);
		// From here on Add queues nothing, so hole scenes and the test field are built without
		// wiring.
		todo = null;
		return peli;
	}

	/// <summary>
	/// Only singletons are wired with sharing. Their fields are filled from `named` and add to it,
	/// while every other component's empty fields get objects of their own.
	/// </summary>
	static void WireAll () {
		while (todo.Count > 0) {
			Component c = todo.Dequeue();
			Wire(c, c.gameObject, singletons.Contains(c));
		}
	}

	// the generic inspector rule: every serialized field of an object type holds an object of its own
	static void Wire (object o, GameObject at, bool share) {
		// Fields are read type by type up the class chain, as long as the type belongs to the
		// game's assembly.
		for (Type t = o.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(Fields)) {
				// Read-only fields, non-serialized fields, HideInInspector fields and the names in
				// `skip` are left alone.
				if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || skip.Contains(f.Name)) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(o);
				if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) {
					// Unity's bool conversion counts both null and destroyed objects as empty, so
					// only those are replaced.
					if (!(UnityEngine.Object)v) f.SetValue(o, Make(f.Name, ft, at, share));
				} else if (ft == typeof(AnimationCurve)) {
					if (v == null) f.SetValue(o, Curve(f.Name));
				} else if (v == null && (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))) {
					// A null array or List becomes empty, never null.
					f.SetValue(o, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
				} else if (v is IList l) {
					// Items of a list that are plain serializable game classes are wired in turn,
					// using the same object and no sharing.
					foreach (object x in l) if (x != null && Plain(x.GetType())) Wire(x, at, false);
				} else if (Plain(ft)) {
					// A nested plain class is created if it is null, using its non-public
					// constructor if need be, then wired.
					if (v == null) f.SetValue(o, v = Activator.CreateInstance(ft, true));
					Wire(v, at, false);
				}
			}
	}

	/// <summary>
	/// Make gives a field its value. A game type that matches a singleton always gets that
	/// singleton, whatever `share` is.
	/// </summary>
	static object Make (string name, Type t, GameObject at, bool share) {
		if (t.Assembly == Game) {
			Component s = singletons.FirstOrDefault(c => t.IsInstanceOfType(c));
			if (s != null) return s;
		}
		// Other engine objects that aren't GameObjects or components are created directly and
		// named after the field.
		if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) {
			var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}
		GameObject g;
		// Shared fields go through `alias` first, e.g. "tapInNappi" looks up "tapInButton". If
		// nothing is shared under that name, an object "tapInButton" is made under its container,
		// pelivalikko, if that exists yet.
		if (share && alias.ContainsKey(name)) name = alias[name];
		if (!share || !named.TryGetValue(name, out g)) {
			g = Obj(name, Parent(name, at));
			if (share) named[name] = g;
		}
		// An existing component of the type is reused. Otherwise Add creates one and, during
		// BuildMenu, queues it so its own fields get wired later.
		return t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : (object)(g.GetComponent(t) ?? Add(g, t));
	}

	static bool Plain (Type t) { return t.IsClass && t.IsSerializable && t.Assembly == Game; }

	/// <summary>
	/// A type counts as clickable when it, or a game base class below MonoBehaviour, declares
	/// OnClick or OnPress in any visibility.
	/// </summary>
	static bool Clickable (Type t) {
		for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			if (t.GetMethods(Fields).Any(m => m.Name == "OnClick" || m.Name == "OnPress")) return true;
		return false;
	}

	/// <summary>
	/// The `under` container is used only if it is already in `named`. Otherwise the object goes
	/// under `at`, so containers must be made before their contents.
	/// </summary>
	static GameObject Parent (string name, GameObject at) {
		GameObject p;
		return under.TryGetValue(name, out string n) && named.TryGetValue(n, out p) ? p : at;
	}

	/// <summary>
	/// The float arrays are read as (time, value) pairs, and `scale` multiplies every value except
	/// the first key's. Example: distanceAnimationCurve for speed 12 has scale 0.8 + 12 · 0.04 =
	/// 1.28, giving keys (10, 35), (20, 89.6) and (35, 153.6). An unknown name gets a flat line at
	/// 1 from time 0 to 1.
	/// </summary>
	static AnimationCurve Curve (string name, float scale = 1) {
		float[] k;
		if (!curves.TryGetValue(name, out k)) k = new float[] { 0, 1, 1, 1 };
		var keys = new Keyframe[k.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(k[2 * i], k[2 * i + 1] * (i > 0 ? scale : 1));
		return new AnimationCurve(keys);
	}

	// ---------- objects ----------

	static GameObject Root (string name, params Type[] types) {
		// Roots start inactive, so nothing built under them wakes until the caller switches them
		// on.
		var g = new GameObject(name);
		g.SetActive(false);
		foreach (Type t in types) Add(g, t);
		return g;
	}

	/// <summary>
	/// A child takes its parent's layer and keeps a zero local placement.
	/// </summary>
	public static GameObject Obj (string name, GameObject parent, params Type[] types) {
		var g = new GameObject(name);
		if (parent != null) {
			g.transform.SetParent(parent.transform, false);
			g.layer = parent.layer;
		}
		foreach (Type t in types) Add(g, t);
		return g;
	}

	// a component as the editor adds it: tappable ones get a collider, sliders a widget
	public static Component Add (GameObject g, Type t) {
		Component c = g.GetComponent(t) ?? g.AddComponent(t);
		// A collider is added only if the object has none, and that also moves the object to the
		// UI layer.
		if (Clickable(t) && g.GetComponent<Collider>() == null) {
			g.AddComponent<BoxCollider>();
			g.layer = UiLayer;
		}
		if (typeof(UIProgressBar).IsAssignableFrom(t) && g.GetComponent<UIWidget>() == null) g.AddComponent<UIWidget>();
		// Only game components are queued, and only while BuildMenu has a queue.
		if (t.Assembly == Game && todo != null) todo.Enqueue(c);
		return c;
	}

	/// <summary>
	/// Share registers one object under several names, overwriting earlier entries with the same
	/// name.
	/// </summary>
	static GameObject Share (GameObject g, params string[] names) {
		foreach (string n in names) named[n] = g;
		return g;
	}

	/// <summary>
	/// Game components are queued depth-first: an object's own components come before those of its
	/// children.
	/// </summary>
	static void Enqueue (GameObject g) {
		foreach (Component c in g.GetComponents<Component>()) if (c.GetType().Assembly == Game) todo.Enqueue(c);
		foreach (Transform t in g.transform) Enqueue(t.gameObject);
	}

	/// <summary>
	/// Depth-first search that includes `g` itself; returns the first match, or null.
	/// </summary>
	static GameObject FindIn (GameObject g, string name) {
		if (g.name == name) return g;
		foreach (Transform t in g.transform) { GameObject r = FindIn(t.gameObject, name); if (r != null) return r; }
		return null;
	}

	/// <summary>
	/// Set climbs base types until it finds the field and throws MissingFieldException if none has
	/// it.
	/// </summary>
	public static void Set (object o, string field, object value) {
		for (Type t = o.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, Fields);
			if (f != null) { f.SetValue(o, value); return; }
		}
		throw new MissingFieldException(o.GetType().Name, field);
	}

	/// <summary>
	/// The first tag becomes the Unity tag, and all of them go into the Tags component, so at least
	/// one tag is needed.
	/// </summary>
	static void Tag (GameObject g, params string[] tags) {
		g.tag = tags[0];
		g.AddComponent<Tags>().tags.AddRange(tags);
	}

	/// <summary>
	/// Prefab assets are left active once registered.
	/// </summary>
	static void Asset (string path, GameObject g) {
		EngineHost.RegisterResource(path, g);
		g.SetActive(true);
	}

	/// <summary>
	/// Expects six hex digits, as pairs for red, green and blue, with alpha fixed at 1.
	/// </summary>
	static Color Hex (string h) { return new Color(Convert.ToInt32(h.Substring(0, 2), 16) / 255f, Convert.ToInt32(h.Substring(2, 2), 16) / 255f, Convert.ToInt32(h.Substring(4, 2), 16) / 255f, 1); }

	// ---------- prefabs (a = a row of Discs) ----------

	static GameObject Card (string name, GameObject parent, params string[] sprites) {
		GameObject g = parent == null ? Root(name, typeof(UIWidget)) : Obj(name, parent, typeof(UIWidget));
		foreach (string s in sprites) Obj(s, g, typeof(UISprite));
		return g;
	}

	// the flying disc's model with its flight numbers and curves
	static GameObject DiscModel (string[] a) {
		// Worked example with the Destroyer row: turn −1 gives discTurnEffect 0.06 − 0.02 = 0.04,
		// and fade 3 gives discFadeEffect 1.5.
		GameObject g = Root(a[1], typeof(kiekonTiedot));
		var k = g.GetComponent<kiekonTiedot>();
		float speed = float.Parse(a[4]);
		k.discSpeed = speed;
		k.discGlide = float.Parse(a[5]);
		k.discTurn = float.Parse(a[6]);
		k.discFade = float.Parse(a[7]);
		k.discTurnEffect = 0.06f + k.discTurn * 0.02f;
		k.discFadeEffect = k.discFade * 0.5f;
		k.mesh = Obj("mesh", g, typeof(MeshRenderer));
		Obj("stamp", k.mesh, typeof(MeshRenderer));
		k.optimalThrowPower = Curve("optimalThrowPower");
		k.distanceAnimationCurve = Curve("distanceAnimationCurve", 0.8f + speed * 0.04f);
		k.liftAnimationCurve = Curve("liftAnimationCurve");
		k.dragAnimationCurve = Curve("dragAnimationCurve");
		k.rollAnimationCurve = Curve("rollAnimationCurve");
		return g;
	}

	// the shop's card of a disc: its values, weight, colours and colour pickers
	static GameObject InfoCard (string[] a) {
		GameObject g = Card(a[0], null, "kuva", "stamp");
		var v = (kiekonArvot)Add(g, typeof(kiekonArvot));
		v.hinta = int.Parse(a[8]);
		// The speed is padded to two digits: 2 → "02", 12 → "12".
		v.nopeus = int.Parse(a[4]).ToString("00");
		v.tyyppi = a[3];
		v.muovi = a[2];
		v.nimi = a[1];
		// DX plastic gets "1000", every other plastic "5000".
		v.durability = a[2] == "DX" ? "1000" : "5000";
		GameObject paino = Obj("painoteksti", g, typeof(UILabel));
		paino.GetComponent<UILabel>().text = "175";
		Tag(paino, "paino");
		Tag(g.transform.Find("kuva").gameObject, "vari");
		// One discColor picker per Colors row. Every picker points at the same kuva and stamp
		// sprites of the card.
		for (int i = 0; i < Colors.GetLength(0); i++) {
			GameObject p = Obj("color_" + Colors[i, 0], g, typeof(discColor));
			var dc = p.GetComponent<discColor>();
			Set(dc, "kuva", Obj("kuva", p, typeof(UISprite)).GetComponent<UISprite>());
			Set(dc, "pieniStamp", Obj("pieniStamp", p, typeof(UISprite)).GetComponent<UISprite>());
			((UISprite)Get(dc, "kuva")).color = Hex(Colors[i, 1]);
			((UISprite)Get(dc, "pieniStamp")).color = Hex(Colors[i, 2]);
			Set(dc, "kiekko", g.transform.Find("kuva").GetComponent<UISprite>());
			Set(dc, "stamp", g.transform.Find("stamp").GetComponent<UISprite>());
		}
		return g;
	}

	/// <summary>
	/// Unlike Set, Get only finds fields declared on the exact runtime type.
	/// </summary>
	static object Get (object o, string field) { return o.GetType().GetField(field, Fields).GetValue(o); }

	// a disc of the player's bag: weight, colours, wear, favourite and bag toggles
	static GameObject BagCard (string prefab) {
		GameObject g = Card(prefab, null);
		Obj("paino", g, typeof(UILabel));
		Card("kiekko", g, "kuva", "stamp");
		Add(Obj("wear", g), typeof(UISlider));
		// The game's own toggle class is used when the assembly defines one by that name, UIToggle
		// otherwise.
		Add(Obj("favourite", g), Game.GetType("UIToggleFavourite") ?? typeof(UIToggle));
		Add(Obj("bag", g), Game.GetType("UIToggleBag") ?? typeof(UIToggle));
		return g;
	}

	// a disc in the shop's lists: its button opens the disc's card
	static GameObject ShopItem (string prefab) {
		GameObject g = Card(prefab, null, "kuva");
		Add(g, typeof(discInfoButton));
		Add(Obj("nappi", g), typeof(discInfoViewButton));
		return g;
	}

	// ---------- hole scenes (rata < 0: the range) ----------

	static void BuildHole (int rata, int vayla) {
		// Hole length: the range is 120; a par-4 hole is 140; a par-3 hole is 55 + 10 · ((vayla +
		// rata) % 4), e.g. rata 0, vayla 1 → 65.
		bool range = rata < 0;
		int par = range ? 3 : Par(rata, vayla);
		float length = range ? 120 : par == 3 ? 55 + 10 * ((vayla + rata) % 4) : 140;
		var roots = new List<GameObject>();
		GameObject ground = Root("rata");
		Tag(ground, "rata");
		roots.Add(ground);
		// The box is 1 m thick and centred 0.5 m down, so its top is at y = 0. It runs 30 m past
		// both the tee and the basket.
		GameObject fairway = Obj("vayla", ground, typeof(BoxCollider));
		fairway.layer = FairwayLayer;
		fairway.transform.localPosition = new Vector3(0, -0.5f, length / 2);
		fairway.transform.localScale = new Vector3(36, 1, length + 60);
		// The ob box's top sits at −0.02, just under the fairway, and it is far wider and longer.
		GameObject rough = Obj("ob", ground, typeof(BoxCollider));
		rough.transform.localPosition = new Vector3(0, -0.52f, length / 2);
		rough.transform.localScale = new Vector3(400, 1, length + 400);

		GameObject tee = Root("aloituspaikka");
		Tag(tee, "aloituspaikka");
		roots.Add(tee);
		// On a par 4 the basket is 25 m to the side, the fairway is widened to 100 m, and an aim
		// point is placed at 60% of the length.
		Vector3 basket = par == 4 ? new Vector3(25, 0, length) : new Vector3(0, 0, length);
		if (par == 4) {
			fairway.transform.localScale = new Vector3(100, 1, length + 60);
			GameObject aimAt = Root("tahtayspaikka");
			Tag(aimAt, "tahtayspaikka");
			aimAt.transform.position = new Vector3(0, 0, length * 0.6f);
			roots.Add(aimAt);
		}
		GameObject kori = Root("kori", typeof(BoxCollider));
		Tag(kori, "kori");
		kori.transform.position = basket;
		var trigger = kori.GetComponent<BoxCollider>();
		trigger.isTrigger = true;
		// the basket's inside: from its tray up to the top of its chains, as wide as the tray
		trigger.center = new Vector3(0, 0.95f, 0);
		// The trigger spans y 0.5 to 1.4. The pohja plate below covers 0.5 to 0.55 and the chains
		// box 0.55 to 1.4.
		trigger.size = new Vector3(0.8f, 0.9f, 0.8f);
		foreach (string part in new[] { "ketjut", "pohja" }) {
			GameObject p = Obj(part, kori);
			Tag(p, part);
			GameObject box = Obj(part == "ketjut" ? "ketju" : "levy", p, typeof(BoxCollider));
			box.transform.localPosition = new Vector3(0, part == "ketjut" ? 0.975f : 0.525f, 0);
			box.transform.localScale = part == "ketjut" ? new Vector3(0.5f, 0.85f, 0.5f) : new Vector3(0.8f, 0.05f, 0.8f);
		}
		Obj("unithud", kori).transform.localPosition = new Vector3(0, 2, 0);
		roots.Add(kori);

		if (!range) {
			GameObject intro = Root("intro");
			Tag(intro, "intro");
			GameObject path = Obj("Path01", intro, typeof(CameraPathAnimator), typeof(Camera));
			// The path camera is found through the Tags component only; its Unity tag stays unset.
			path.AddComponent<Tags>().tags.Add("kamera");
			roots.Add(intro);
			GameObject done = Root("kierrosvalmisKamera", typeof(Camera));
			done.tag = "kierrosvalmis";
			done.GetComponent<Camera>().enabled = false;
			roots.Add(done);
			// Wind is on holes 1, 4 and 7, trees on 2, 5 and 8, and a lake on 3 and 7. Hole 7 has
			// both wind and the lake.
			if (vayla % 3 == 1) {
				GameObject wind = Root("tuuli", typeof(Tuuli));
				Tag(wind, "tuuli");
				var tuuli = wind.GetComponent<Tuuli>();
				tuuli.windAmount = 1;
				tuuli.windFrom = 0;
				tuuli.windTo = 90;
				roots.Add(wind);
			}
			if (vayla % 3 == 2) {
				roots.Add(Tree("puu", new Vector3(-8, 0, length * 0.4f), false));
				roots.Add(Tree("lehtipuu", new Vector3(1.5f, 0, 25), true));
			}
			if (vayla % 4 == 3) {
				GameObject lake = Root("lampi");
				GameObject water = Obj("vesi", lake, typeof(BoxCollider));
				Tag(water, "water");
				water.GetComponent<BoxCollider>().isTrigger = true;
				water.transform.position = new Vector3(-30, -0.3f, length / 2);
				water.transform.localScale = new Vector3(20, 1, 40);
				roots.Add(lake);
			}
		}
		// The tee faces the basket along the ground, e.g. towards (25, 0, 140) on a par 4.
		tee.transform.rotation = Quaternion.LookRotation(new Vector3(basket.x, 0, basket.z));
		// Roots are activated last, so the scene's components wake only once everything is placed.
		foreach (GameObject g in roots) g.SetActive(true);
	}

	// a tree: a solid trunk, and leaves the disc passes through slowed (lehtipuu)
	static GameObject Tree (string name, Vector3 at, bool leaves) {
		GameObject t = Root(name);
		// Both kinds of tree get the Unity tag "puu". Only the leafy one also lists "lehtipuu" in
		// its Tags.
		if (leaves) Tag(t, "puu", "lehtipuu"); else Tag(t, "puu");
		t.transform.position = at;
		GameObject trunk = Obj("runko", t, typeof(BoxCollider));
		trunk.layer = TreeLayer;
		trunk.transform.localPosition = new Vector3(0, 2, 0);
		// The trunk is a solid box from the ground up to 4 m.
		trunk.transform.localScale = new Vector3(0.5f, 4, 0.5f);
		if (leaves) {
			GameObject crown = Obj("lehdet", t, typeof(BoxCollider));
			crown.GetComponent<BoxCollider>().isTrigger = true;
			crown.transform.localPosition = new Vector3(0, 4.5f, 0);
			// The crown is a 5 m trigger cube spanning 2 to 7 m, overlapping the trunk's top.
			crown.transform.localScale = new Vector3(5, 5, 5);
		}
		return t;
	}

	// ---------- the developer's flight test field ----------

	// flat ground on the fairway layer, far from the menu, and a disc on the older flight script `script` (one with
	// the putter curves, noting its landing in `collided`) 1 m above the ground
	public static MonoBehaviour TestField (string script) {
		Type t = Game.GetType(script);
		// The type is looked up by name in the game's assembly and must itself declare a
		// putterLift field; otherwise nothing is built and null is returned.
		if (t == null || t.GetField("putterLift", Fields) == null) return null;
		GameObject field = Root("testikentta");
		field.transform.position = new Vector3(1000, 0, 0);
		GameObject ground = Obj("maa", field, typeof(BoxCollider));
		ground.layer = FairwayLayer;
		ground.transform.localPosition = new Vector3(0, -0.5f, 150);
		// Ground top at y = 0, running from z −50 to 350 relative to the field, which sits 1000 m
		// along x.
		ground.transform.localScale = new Vector3(200, 1, 400);
		GameObject disc = Obj("testikiekko", field, typeof(Rigidbody), typeof(BoxCollider), typeof(DontGoThroughThings), t);
		disc.GetComponent<BoxCollider>().size = new Vector3(0.21f, 0.03f, 0.21f);
		disc.transform.localPosition = new Vector3(0, 1, 0);
		Wire(disc.GetComponent(t), disc, false);
		field.SetActive(true);
		return (MonoBehaviour)disc.GetComponent(t);
	}
}
