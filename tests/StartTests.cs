/*
 * Checks first-start defaults for the labels and the disc list, then shows that saved values
 * survive into the next start.
 */
using System.Collections.Generic;
using Xunit;

public class StartTests : GameTest {

	[Fact]
	public void FirstStartSavesTheDefaultsAndTheNextLoadsThem () {
		Start();
		Assert.Equal("2000", Text("kolikotLabel"));
		Assert.Equal("0", Text("tahdetLabel"));
		Assert.Equal("720", Text("ratingUilabel"));
		Assert.Equal("500", Text("powerNappi/hintateksti"));
		List<string> kiekot = Discs();
		Assert.Single(kiekot);
		Assert.Contains(",midrange,", kiekot[0]);
		Assert.Equal(2, Find("kiekotUiGrid").transform.childCount);

		// Overwrites the stored value under its encrypted key, so the next start must read it back
		// rather than reset it.
		ES2.Save(1234, "kolikot?encrypt=true&password=kolikot");
		Start();
		Assert.Equal("1234", Text("kolikotLabel"));
		Assert.Equal(kiekot, Discs());
	}
}
