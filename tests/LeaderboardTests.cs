using System.Reflection;
using Xunit;

public class LeaderboardTests : GameTest {

	[Fact]
	public void LoadingScoresShowsTheBoardOnlyWhenConnected () {
		Start();
		host.Tap("newScore");
		host.Tap("loadScoreNappi");
		host.Wait(1);
		Assert.StartsWith("You need to enable Play Games Services", Text("gameservicesteksti"));
		Assert.True(Find("leaderboardGameservicesPopup").activeInHierarchy);
		Assert.Equal("", Text("rivi_0/player"));
		host.Tap("backFromLeaderboardNappi");
		host.Wait(1);
		Assert.False(Find("leaderboardvalikko").activeInHierarchy);

		host.Tap("statusNappi");
		Assert.Equal("UNDEFINED", Text("status"));
		host.Tap("leaderboard_0");
		host.Tap("statusNappi");
		Assert.Equal("CONNECTED", Text("status"));
		string me = Text("playerNimiMenu");
		host.Tap("newScore");
		host.Tap("loadScoreNappi");
		host.Wait(1);
		Assert.True(Find("leaderboardvalikko").activeInHierarchy);
		Assert.Equal(me, Text("rivi_0/player"));
		Assert.Equal("50.0", Text("rivi_0/tulos"));
		Assert.True(Find("rivi_0/oma").activeSelf);
		Assert.Equal("", Text("rivi_1/player"));
		Assert.False(Find("rivi_1/oma").activeSelf);
	}

	[Fact]
	public void SavedRoundSubmitsAverageAndRatingWhenConnected () {
		Start();
		host.Tap("connectNappi");
		var peli = host.peli;
		typeof(Peli).GetMethod("NewRoundResult", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(peli, new object[] { 0, 27 });
		typeof(Peli).GetMethod("SaveRoundResults", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(peli, null);
		var scores = new System.Collections.Generic.List<UM_Score>();
		System.Action<UM_LeaderboardResult> loaded = r => scores = r.Leaderboard.GetScoresList(UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
		UM_GameServiceManager.ActionScoresListLoaded += loaded;
		UM_GameServiceManager.Instance.LoadTopScores("greenhill_am", 10, UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
		Assert.Equal(854, Assert.Single(scores).LongScore);
		UM_GameServiceManager.Instance.LoadTopScores("rating", 10, UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
		UM_GameServiceManager.ActionScoresListLoaded -= loaded;
		Assert.Equal((long)peli.rating, Assert.Single(scores).LongScore);
	}
}
