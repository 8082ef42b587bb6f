/*
 * Checks the leaderboard screen before and after connecting. Unconnected, loading scores shows the
 * Play Games popup with empty rows while status reads UNDEFINED. After leaderboard_0 the status is
 * CONNECTED, and row 0 carries the menu's player name, 50.0 and an active oma marker.
 */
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
}
