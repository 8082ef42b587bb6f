/*
 * Drives whole rounds through the game UI and checks the score table, the saved rounds, the rating
 * label and the submitted leaderboard scores. Each test boots the game with Start, then uses
 * StartRound, PlayHole and Step to tap and drag as a player would, reading state back from scene
 * objects and from peli. PlayHole keeps calling Step until peli.vaylaNumero changes, so the hole
 * number is the only signal that a hole has ended.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest {

	Peli peli { get { return host.peli; } }

	void StartRound () {
		host.Tap("round_0");
		host.Tap("startRoundNappi");
		host.Wait(2);
	}

	// one moment of play: the intro tapped away, or once the thrower is ready a tap-in when offered, else a throw
	// toward the basket (softer from nearer, a putt within 20 m); true when the disc left the hand
	bool Step () {
		host.Wait(1);
		if (Find("introTapToPlay").activeInHierarchy) host.Tap("introTapToPlay");
		else if (Find("tapInButton").activeInHierarchy) return host.Tap("tapInButton");
		else if (Find("throwImage").GetComponent<BoxCollider>().enabled) {
			// The distance label's first space-separated token is read as an integer. For example,
			// 30 gives a drag of 250 + 10 * 4 = 290, 60 gives 410 capped to 400, and 15 gives 300.
			int d = int.Parse(Text("distanceToBasketUiLabel").Split(' ')[0]);
			host.Drag("throwImage", 0, d <= 20 ? 300 : Mathf.Min(400, 250 + (d - 20) * 4));
			return true;
		}
		return false;
	}

	void PlayHole () {
		int hole = peli.vaylaNumero;
		for (int s = 0; peli.vaylaNumero == hole; s++) {
			// Caps a hole at 400 steps, so a hole that never ends fails the test instead of
			// looping forever.
			Assert.True(s < 400);
			Step();
		}
		host.Wait(1);
	}

	/// <summary>
	/// Both helpers address child objects under "kierros_" + i. Row 0 holds the running or final
	/// score, and rows 1 to 9 hold the holes.
	/// </summary>
	static string Row (int i, string part = "tulos") { return Text("kierros_" + i + "/" + part); }
	static bool Mark (int i, string mark) { return Find("kierros_" + i + "/" + mark).activeSelf; }

	[Fact]
	public void ARoundPlaysNineHolesFillsTheTableSavesTheRoundAndSubmitsIt () {
		Start(5);
		host.Tap("connectNappi");
		StartRound();
		int total = 0, over = 0;
		for (int hole = 1; hole <= 9; hole++) {
			PlayHole();
			int tulos = int.Parse(Row(hole)), par = SceneBuilder.Par(0, hole - 1);
			total += tulos;
			over += tulos - par;
			Assert.Equal(tulos < par, Mark(hole, "birdie"));
			Assert.Equal(tulos > par, Mark(hole, "bogey"));
			if (hole < 9) {
				// Between holes, row 0 shows strokes against par, with a plus sign only when over:
				// 2 gives "+2", -1 gives "-1" and 0 gives "0".
				Assert.Equal((over > 0 ? "+" : "") + over, Row(0));
				Assert.Equal("Hole " + (hole + 1) + "\nPar " + SceneBuilder.Par(0, hole), Text("introvalikkoVayla"));
			}
		}
		host.Wait(4);
		Assert.True(Find("tuloksettaulukko").activeInHierarchy);
		// After the last hole, row 0 switches from the over-par figure to the raw stroke total.
		Assert.Equal(total.ToString(), Row(0));
		// 2000 is the starting amount that a first start shows in kolikotLabel.
		Assert.Equal(2000 + int.Parse(Text("tuloksetkolikkomaara")), int.Parse(Text("kolikotLabel")));
		Assert.Contains("0,0," + total, ES2.LoadList<string>("kierrokset"));
		Assert.Equal("My Rounds: " + total + ",100,100,100,100", Text("rata_0/myRounds"));
		// course 0 (par 30) averages its round with four unplayed ones (par + 9), the other three courses 720
		Assert.Equal(Mathf.RoundToInt((900 - ((total + 4 * 39) / 5f - 30) * 20 + 3 * 720) / 4).ToString(), Text("ratingUilabel"));
		// Empty round slots count as 39 here too. A total of 33 gives (33 + 156) / 5 = 37.8, which
		// is submitted as 378.
		Assert.Equal(new long[] { (long)((total + 4 * 39) / 5f * 10), (long)peli.rating }, new[] { Submitted("greenhill_am"), Submitted("rating") });

		Assert.Equal("0", Wear());
		host.Tap("tuloksetBackToMenuNappi");
		host.Wait(2);
		Assert.True(Find("valikko").activeInHierarchy);
		Assert.False(Find("tuloksettaulukko").activeSelf);
		Assert.True(int.Parse(Wear()) > 0);
	}

	static long Submitted (string board) {
		long score = -1;
		// score is only set if the callback runs before LoadTopScores returns, because the handler
		// is removed right after the call. Otherwise the result stays -1.
		System.Action<UM_LeaderboardResult> loaded = r => score = r.Leaderboard.GetScoresList(UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL)[0].LongScore;
		UM_GameServiceManager.ActionScoresListLoaded += loaded;
		UM_GameServiceManager.Instance.LoadTopScores(board, 1, UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
		UM_GameServiceManager.ActionScoresListLoaded -= loaded;
		return score;
	}

	[Fact]
	public void RestartInHoleThreeStartsTheRoundAgainFromHoleOne () {
		Start(3);
		StartRound();
		PlayHole();
		PlayHole();
		while (!Step()) { }
		// After waiting, the thrower should still be on hole 3.
		host.Wait(12);
		Assert.Equal(3, peli.vaylaNumero);
		host.Tap("restartButton");
		host.Wait(2);
		Assert.Equal("Hole 1\nPar 3", Text("introvalikkoVayla"));
		Assert.Equal("0", Text("introvalikkoScore"));
		// Each restart check compares against a fresh round: zero score, no marks, and the player
		// back at the start position.
		Assert.Equal("0 (0)", Row(0));
		for (int i = 1; i <= 9; i++) Assert.False(Mark(i, "birdie") || Mark(i, "bogey"));
		Assert.Equal(Find("aloituspaikka").transform.position, Find("pelaaja").transform.position);
		PlayHole();
		Assert.Equal(2, peli.vaylaNumero);
		// Hole 1 on this course is par 3, so row 0 is the hole-1 strokes minus 3.
		Assert.Equal(int.Parse(Row(1)) - 3, int.Parse(Row(0)));
	}

	[Fact]
	public void BackToMenuInARoundReturnsTheMenu () {
		Start(3);
		StartRound();
		while (!Step()) { }
		host.Wait(12);
		host.Tap("backToMenuButton");
		host.Wait(2);
		Assert.Equal(Peli.State.Valikko, peli.state);
		Assert.True(Find("valikko").activeInHierarchy);
		Assert.False(Find("pelivalikko").activeInHierarchy);
		// An abandoned round adds nothing, so every slot still shows 100.
		Assert.Equal("My Rounds: 100,100,100,100,100", Text("rata_0/myRounds"));
		Assert.True(host.Tap("round_0"));
	}

	// a course's saved rounds in My Rounds, and the rating from every course's five best
	[Fact]
	public void TheSavedRoundsShowInMyRoundsAndRateThePlayer () {
		Start();
		ES2.Save(new List<string> { "0,0,30", "0,1,33", "0,2,36", "0,3,100", "0,4,100", "1,0,40" }, "kierrokset");
		// The second Start reloads the list saved after the first.
		Start();
		Assert.Equal("My Rounds: 30,33,36,100,100", Text("rata_0/myRounds"));
		// (30+33+36+39+39)/5 = 35.4: 792; course 1 (par 30): 900 - (39.2-30)*20 = 716; two unplayed: 720
		Assert.Equal("737", Text("ratingUilabel"));
	}
}
