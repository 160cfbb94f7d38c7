/*
 * Checks first start and prefs migration by seeding prefs with Game.Prefs, running briefly and
 * reading Pref values back. A fresh profile gets the defaults and the current build. Older builds
 * are migrated: targets are replaced and hi-scores are kept or reset depending on the old build.
 * Outside a test build the test options are switched off.
 */
using Xunit;

/// <summary>Job 1: first start (AppStartScript, scene Splash).</summary>
public class StartTests
{
	[Fact]
	public void FreshProfileWritesTheDefaultsAndReachesTheMenu()
	{
		var game = new Game();
		// At 5.5 s the splash screens are still running; by 7 s the main menu has loaded.
		string output = game.Run("wait 5.5");
		Assert.DoesNotContain("scene MenuPrincipal", output);
		output = game.Run("wait 7");
		Assert.Contains("scene MenuPrincipal_EN", output);
		Assert.Equal("75", game.Pref("Lvl1Puntos1"));
		Assert.Equal("2700", game.Pref("Lvl21Puntos3"));
		Assert.Equal("0", game.Pref("Lvl7HiScore"));
		// The default volumes are 10 for SFX, 8 for MM and 6 for MIG.
		Assert.Equal("10 8 6", game.Pref("VolSFX") + " " + game.Pref("VolMM") + " " + game.Pref("VolMIG"));
		Assert.Equal("20", game.Pref("Build"));
		Assert.Equal("EN", game.Pref("Idioma"));
	}

	[Theory]
	[InlineData("es-ES")]
	[InlineData("ca-ES")]
	[InlineData("eu-ES")]
	public void SpanishCatalanAndBasqueSystemsGetTheSpanishScreens(string language)
	{
		// The constructor argument sets the system language, and all three of these languages lead
		// to the _ES scenes.
		var game = new Game(language);
		Assert.Contains("scene MenuPrincipal_ES", game.Run("wait 7"));
	}

	[Fact]
	public void UpgradeFromBuild5KeepsHiScoresAndOptionsAndGetsTheNewTargets()
	{
		var game = new Game();
		// Build 5 keeps its hi-score, volume and congratulations flag, but its old target of 50 is
		// replaced with 75.
		game.Prefs("Build=5; Lvl3HiScore=120; VolSFX=3; Lvl1Puntos1=50; Congratulations=1");
		game.Run("wait 1");
		Assert.Equal("120", game.Pref("Lvl3HiScore"));
		Assert.Equal("3", game.Pref("VolSFX"));
		Assert.Equal("75", game.Pref("Lvl1Puntos1"));
		Assert.Equal("1", game.Pref("Congratulations"));
		Assert.Equal("20", game.Pref("Build"));
	}

	[Fact]
	public void UpgradeFromBelowBuild3ResetsHiScores()
	{
		var game = new Game();
		// Below build 3, hi-scores and the congratulations flag are both reset to 0.
		game.Prefs("Build=2; Lvl3HiScore=120; Congratulations=1");
		game.Run("wait 1");
		Assert.Equal("0", game.Pref("Lvl3HiScore"));
		Assert.Equal("0", game.Pref("Congratulations"));
	}

	[Fact]
	public void SameBuildRunsNoMigration()
	{
		var game = new Game();
		// With the same build, even a non-default target of 10 is left untouched.
		game.Prefs("Build=20; Lvl1Puntos1=10");
		game.Run("wait 1");
		Assert.Equal("10", game.Pref("Lvl1Puntos1"));
	}

	[Fact]
	public void OutsideATestBuildTheTestOptionsAreForcedOff()
	{
		var game = new Game();
		// Without --prueba all three test options are forced to 0; the second game shows that
		// --prueba keeps FPS=1.
		game.Prefs("Build=20; FPS=1; SEND=1; UnlockAllLevels=1");
		game.Run("wait 1");
		Assert.Equal("0 0 0", game.Pref("FPS") + " " + game.Pref("SEND") + " " + game.Pref("UnlockAllLevels"));
		var test = new Game();
		test.Prefs("Build=20; FPS=1");
		test.Run("wait 1", "--prueba");
		Assert.Equal("1", test.Pref("FPS"));
	}
}
