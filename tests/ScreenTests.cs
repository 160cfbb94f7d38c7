/*
 * Checks the menu-side screens by running command scripts and reading the printed output, prefs
 * and some engine state. The screens covered are music, the main menu's can skin, level select,
 * about and congratulations. Game.Set edits prefs after a first run has written the defaults, and
 * later runs on the same Game see the change. Shown(name) gives the dumped line of one named GUI
 * element, and After(text) gives the output that follows a marker.
 */
using System.Linq;
using Xunit;

/// <summary>Job 2: music (MusicaScript).</summary>
public class MusicTests
{
	[Fact]
	public void TracksPlayOneAfterAnotherInShuffledTurnThroughEveryScene()
	{
		var game = new Game();
		game.Run("wait 7; click Play; wait 80");
		// One line is printed each time a track starts, so 80 s after Play covers five starts.
		string[] tracks = game.Output.Split('\n').Where(l => l.StartsWith("sound MusicaScript.musica[")).ToArray();
		Assert.Equal(5, tracks.Length);
		// The middle three tracks must all differ, which is what the shuffled turn gives.
		Assert.Equal(3, tracks.Skip(1).Take(3).Distinct().Count());
		Assert.Contains("sound MusicaScript.musica[", game.After("scene LevelSelect_EN"));
	}

	[Fact]
	public void AGameFadesTheMusicForTheCountdownThenStartsTheNextTrack()
	{
		var game = new Game();
		game.Run("wait 7; click Play; wait 2; click Level1; wait 3");
		// 3 s into the level the music object is silent for the countdown, and no new track has
		// started.
		Assert.Equal(0f, UnityEngine.GameObject.Find("Musica").audio.volume);
		Assert.DoesNotContain("sound MusicaScript.musica[", game.After("scene Juego_EN"));
		game.Run("wait 7; click Play; wait 2; click Level1; wait 6.5");
		Assert.Contains("sound MusicaScript.musica[", game.After("scene Juego_EN"));
		// By 6.5 s the next track has started and the volume is back at 0.6.
		Assert.Equal(0.6f, UnityEngine.GameObject.Find("Musica").audio.volume, 3);
	}
}

/// <summary>Job 4: can skin (CambioMaterialScript).</summary>
public class CanSkinTests
{
	[Fact]
	public void ClickingTheCanCyclesItsMaterialsAndWraps()
	{
		var game = new Game();
		game.Run("wait 7; click Lata; show; click Lata; click Lata; show; click Play; show");
		string[] shows = game.Output.Split("\nshow ");
		// The first click moves from materiales[0] to [1]. Two more clicks land back on [0], so
		// the cycle wraps after three materials. The choice also survives clicking Play.
		Assert.Contains("object Lata (4.00, 2.00, 0.00) material=materiales[1]", shows[1]);
		Assert.Contains("material=materiales[0]", shows[2]);
		Assert.Contains("material=materiales[0]", shows[3]);
	}
}

/// <summary>Job 5: level select (LevelSelectScript).</summary>
public class LevelSelectTests
{
	const string ToLevelSelect = "wait 7; click Play; wait 2; ";

	[Fact]
	public void LevelsOpenWhileEveryEarlierOneReachedItsFirstTargetWithHatsByHiScore()
	{
		var game = new Game();
		game.Run("wait 1");
		game.Set("Lvl1HiScore=160; Lvl2HiScore=400; Lvl3HiScore=174; Lvl4HiScore=9999");
		game.Run(ToLevelSelect + "show");
		// The hats follow each hi-score: 160 gives texAbierto2, 400 gives texAbierto3 and 174
		// gives texAbierto0. Level4 stays closed despite 9999 because Level3's 174 misses its
		// first target.
		Assert.Contains("texture=texAbierto2 alpha=0.50", game.Shown("Level1"));
		Assert.Contains("texture=texAbierto3 alpha=0.50", game.Shown("Level2"));
		Assert.Contains("texture=texAbierto0 alpha=0.50", game.Shown("Level3"));
		Assert.Contains("texture=texCerrado alpha=0.40", game.Shown("Level4"));
		Assert.Contains("texture=none", game.Shown("Survival"));
		// A closed level draws no number label.
		Assert.DoesNotContain("gui Num4 ", game.Output);
	}

	[Fact]
	public void AClosedLevelDoesNothingAndAnOpenOneStoresItsNumberAndLoadsAtTheChosenResolution()
	{
		var game = new Game();
		game.Run("wait 1");
		game.Set("RES=1");
		game.Run(ToLevelSelect + "click Level2; wait 1.5");
		// With fresh prefs Level2 is closed, so clicking it loads no scene.
		Assert.DoesNotContain("scene", game.After("scene LevelSelect_EN"));
		game.Set("Lvl1HiScore=100");
		game.Run(ToLevelSelect + "click Level1; wait 1.5");
		Assert.Equal("1", game.Pref("Level"));
		Assert.Contains("scene Juego_EN", game.After("scene LevelSelect_EN"));
		// RES=1 selects 640×360 for the level.
		Assert.Equal(640, UnityEngine.Screen.width);
		Assert.Equal(360, UnityEngine.Screen.height);
	}

	[Fact]
	public void SurvivalOpensWhenEveryLevelIsPassedAndCongratulatesTheFirstTime()
	{
		var game = new Game();
		// Passes every level, with Lvl1's hi-score set to exactly 75, the default first target of
		// Lvl1 that StartTests checks.
		game.PassEveryLevel("Lvl1HiScore=75");
		game.Run(ToLevelSelect + "wait 0.1");
		// The first visit to level select after passing everything goes straight on to the
		// congratulations scene.
		Assert.Contains("scene Congratulations_EN", game.After("scene LevelSelect_EN"));
		game.Run(ToLevelSelect + "show; click Survival; wait 1.5");
		Assert.Contains("texture=texSurvival", game.Shown("Survival"));
		Assert.Contains("scene Survival_EN", game.After("scene LevelSelect_EN"));
	}

	[Fact]
	public void UnlockAllLevelsOpensEveryLevelAndSurvival()
	{
		var game = new Game();
		game.Run("wait 1");
		game.Set("UnlockAllLevels=1; Congratulations=1");
		game.Run(ToLevelSelect + "show", "--prueba");
		// Unlocking opens even the last level, Level21, with no hats, and also opens Survival.
		Assert.Contains("texture=texAbierto0 alpha=0.50", game.Shown("Level21"));
		Assert.Contains("texture=texSurvival", game.Shown("Survival"));
	}

	[Fact]
	public void EscapeGoesBackToTheMenu()
	{
		var game = new Game();
		game.Run(ToLevelSelect + "key escape; wait 1.1");
		Assert.Contains("scene MenuPrincipal_EN", game.After("scene LevelSelect_EN"));
	}
}

/// <summary>Job 7: about (AboutScript).</summary>
public class AboutTests
{
	const string ToAbout = "wait 7; click About; wait 2; ";

	[Fact]
	public void TitleLinksAndEscape()
	{
		var game = new Game();
		game.Run(ToAbout + "show; click Twitter; click Web; key escape; wait 1.1");
		// Build 20 here matches the Build pref that StartTests expects.
		Assert.Contains("text=\"Keep 'em up 1.0 (build 20)\"", game.Shown("Titulo"));
		// Carriage returns are removed so the trailing "\n" matches on either line ending.
		Assert.Contains("open https://twitter.com/ElRallerixGames\n", game.Output.Replace("\r", ""));
		Assert.Contains("open http://www.elbotxogames.example", game.Output);
		Assert.Contains("scene MenuPrincipal_EN", game.After("scene About_EN"));
	}

	[Fact]
	public void LicenceLinksAreEmptyAndDeadForPremiumButOpenInTheFreeEdition()
	{
		var game = new Game();
		game.Run(ToAbout + "show; click AdMobPluginLicense; click LGPL3");
		// Without --handheld (premium) the licence labels are empty and clicking them opens
		// nothing.
		Assert.Contains("text=\"\"", game.Shown("LGPL3"));
		Assert.DoesNotContain("open", game.Output);
		game.Run(ToAbout + "click AdMobPluginLicense; click LGPL3", "--handheld");
		Assert.Contains("open https://github.com/plugin-author/admob-unity-plugin/", game.Output);
		Assert.Contains("open http://www.gnu.org/licenses/lgpl-3.0.txt", game.Output);
	}

	[Fact]
	public void TwentyTapsInARowOnTheEggUnlockAllLevelsInATestBuild()
	{
		// 19 taps, then a click on another element, then 19 more never make 20 in a row, so
		// nothing unlocks. A 20th tap unlocks, but only with --prueba.
		string taps = string.Concat(Enumerable.Repeat("click EasterEgg; ", 19));
		var game = new Game();
		game.Run(ToAbout + taps + "click Web; " + taps + "show", "--prueba");
		Assert.Equal("0", game.Pref("UnlockAllLevels"));
		game.Run(ToAbout + taps + "click EasterEgg; show", "--prueba");
		Assert.Equal("1", game.Pref("UnlockAllLevels"));
		Assert.Contains("alpha=0.50", game.Shown("EasterEgg"));
		game.Run(ToAbout + taps + "click EasterEgg");
		Assert.Equal("0", game.Pref("UnlockAllLevels"));
	}
}

/// <summary>Job 13: congratulations (CongratulationsScript).</summary>
public class CongratulationsTests
{
	[Fact]
	public void MarksItselfSeenSurvivalLoadsSurvivalAndEscapeGoesToLevelSelect()
	{
		var game = new Game();
		game.Run("wait 1");
		game.Set("UnlockAllLevels=1");
		// The extra 0.1 s lets the congratulations scene load before Survival is clicked on it.
		game.Run("wait 7; click Play; wait 2; wait 0.1; click Survival; wait 1.1", "--prueba");
		Assert.Equal("1", game.Pref("Congratulations"));
		Assert.Contains("scene Survival_EN", game.After("scene Congratulations_EN"));
		game.Set("Congratulations=0");
		game.Run("wait 7; click Play; wait 2; wait 0.1; key escape; wait 1.1", "--prueba");
		Assert.Contains("scene LevelSelect_EN", game.After("scene Congratulations_EN"));
	}
}
