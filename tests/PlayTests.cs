/*
 * Drives the game with scripted runs of waits, clicks, key presses and "show" dumps, then checks
 * the printed output, stored prefs and engine globals such as Time.timeScale, Physics.gravity and
 * AudioListener.volume. Each test builds a Game and first walks the menus into Level1 or survival.
 * It then splits Output on "\nshow " so that each dump can be checked on its own. Several runs on
 * one Game keep its prefs between them, which the hi-score test relies on. SurvivalTests.Unlocked
 * also serves PauseTests as the way into survival.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 10: pause (PauseMenu, PauseMenuSurvival).</summary>
public class PauseTests
{
	/// <summary>
	/// The 7 s wait lets the start screens reach the main menu before Play is clicked; StartTests
	/// shows the menu is not loaded at 5.5 s but is by 7 s.
	/// </summary>
	const string ToLevel1 = "wait 7; click Play; wait 2; click Level1; wait 2; ";

	[Fact]
	public void EscapePausesTimeAndSoundAndResumeGoesOn()
	{
		var game = new Game();
		// Two dumps are taken 3 s apart while paused, so a can that kept falling would print
		// different positions in them.
		game.Run(ToLevel1 + "wait 5; key escape; show; wait 3; show");
		// Index 0 holds the text before the first dump, so shows[1] and shows[2] are the two dumps
		// in order.
		string[] shows = game.Output.Split("\nshow ");
		Assert.Contains("drawn box \"Paused\"", shows[1]);
		Assert.Contains("drawn button \"Resume\"", shows[1]);
		Assert.Contains("drawn button \"Restart\"", shows[1]);
		Assert.Contains("drawn button \"Menu\"", shows[1]);
		// Takes the rest of the first "object Lata(Clone)" line in each dump and requires them to
		// match, which proves the can did not move during the pause.
		Assert.Equal(shows[1].Split("object Lata(Clone)")[1].Split('\n')[0], shows[2].Split("object Lata(Clone)")[1].Split('\n')[0]);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		game.Run(ToLevel1 + "wait 5; key escape; wait 1; click Resume; wait 0.5; show");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
		// Once resumed, the last dump must hold no drawn GUI at all, so the pause box and its
		// three buttons are gone.
		Assert.DoesNotContain("drawn", game.After("\nshow "));
	}

	[Fact]
	public void RestartReloadsAndMenuGoesToLevelSelect()
	{
		var game = new Game();
		// There is no wait between escape and the click, so the pause menu must take the click at
		// once.
		game.Run(ToLevel1 + "key escape; click Restart; wait 0.1");
		Assert.Contains("scene Juego_EN", game.After("sound Main Camera.clip"));
		game.Run(ToLevel1 + "key escape; click Menu; wait 0.1");
		Assert.Contains("scene LevelSelect_EN", game.After("scene Juego_EN"));
		// Pausing set timeScale to 0, so leaving by Menu must put it back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void InSurvivalResumeGoesOnAtThreeQuartersSpeed()
	{
		var game = SurvivalTests.Unlocked();
		game.Run("wait 7; click Play; wait 2; click Survival; wait 2; key escape; show; click Resume");
		Assert.Contains("drawn box \"Paused\"", game.Output);
		// Survival runs at 0.75 speed, so Resume restores that value rather than 1.
		Assert.Equal(0.75f, Time.timeScale);
	}

	[Fact]
	public void LeavingSurvivalByMenuSetsTheNormalSpeedAndTheLevelsTakeClicks()
	{
		var game = SurvivalTests.Unlocked();
		game.Run("wait 7; click Play; wait 2; click Survival; wait 7; key escape; click Menu; wait 2; click Level1; wait 8; click Lata(Clone)");
		Assert.Equal(1f, Time.timeScale);
		// A shot sound after the level loads proves the can in Level1 takes clicks once the
		// survival speed is undone.
		Assert.Contains("sound JuegoScript.sonidosDisparos", game.After("scene Juego_EN"));
	}
}

/// <summary>Jobs 11 and 12: survival (SurvivalScript, LataSurvivalScript) and its result
/// (SurvivalResultScript).</summary>
public class SurvivalTests
{
	/// <summary>
	/// Returns a Game whose prefs pass every level with Congratulations=1, so level select opens
	/// survival at once instead of showing the congratulations screen first.
	/// </summary>
	public static Game Unlocked()
	{
		var game = new Game();
		game.PassEveryLevel("Congratulations=1");
		return game;
	}

	const string ToSurvival = "wait 7; click Play; wait 2; click Survival; wait 1.1; ";

	[Fact]
	public void EachDropCostsALifeAndTheFourthEndsTheGameWithTheResults()
	{
		var game = Unlocked();
		// The dumps fall at 8.5, 15.2, 25.2, 28.2 and 33.2 s; each is checked for which half-alpha
		// life icons remain and for when the GameOver and Results GUIs appear.
		game.Run(ToSurvival + "wait 8.5; show; wait 6.7; show; wait 10; show; wait 3; show; wait 5; show", "--prueba");
		string[] shows = game.Output.Split("\nshow ");
		Assert.DoesNotContain("gui Live3 texture=none alpha=0.50", shows[1]);
		Assert.Contains("gui Live2 texture=none alpha=0.50", shows[1]);
		Assert.DoesNotContain("gui Live2 texture=none alpha=0.50", shows[2]);
		Assert.Contains("gui Live1 texture=none alpha=0.50", shows[2]);
		Assert.DoesNotContain("gui Live1 texture=none alpha=0.50", shows[3]);
		Assert.DoesNotContain("GameOver", shows[3]);
		Assert.Contains("gui GameOver(Clone)", shows[4]);
		Assert.Contains("gui Results(Clone)", shows[5]);
		// No clicks were made, so the DebugData record has zero points, shots, hits and accuracy.
		Assert.Contains("Survival: points 0, shots 0, hits 0, accuracy 0%, drops 3,", game.Pref("DebugData"));
	}

	[Fact]
	public void AfterRestartDropsCostLivesAgainUntilGameOver()
	{
		var game = Unlocked();
		// After 34 s without clicks the round is over; Restart must start a new round whose drops
		// again reach a game over within 30 s.
		game.Run(ToSurvival + "wait 34; click SelloRestart; wait 30; show");
		Assert.Contains("gui GameOver(Clone)", game.After("\nshow "));
	}

	/// <summary>
	/// Builds a command string of n clicks on the can, 0.2 s apart: 90 clicks span 18 s, 120 span
	/// 24 s and 150 span 30 s.
	/// </summary>
	static string KeepUp(int clicks) { return string.Concat(Enumerable.Repeat("click Lata(Clone); wait 0.2; ", clicks)); }

	[Fact]
	public void GravityClimbsFrom40To100AndADropSetsItBack()
	{
		var game = Unlocked();
		game.Run(ToSurvival + "wait 4.8");
		// Gravity starts at 40 steps of -0.0981, that is -3.924, compared to 3 decimals.
		Assert.Equal(-0.0981f * 40, Physics.gravity.y, 3);
		game.Run(ToSurvival + "wait 5; " + KeepUp(90) + "show");
		// After 18 s of keeping the can up, gravity has climbed to 100 steps, that is -9.81, and
		// no life has been lost.
		Assert.Equal(-9.81f, Physics.gravity.y, 3);
		Assert.Contains("gui Live3 texture=none alpha=0.50", game.Output);
		game.Run(ToSurvival + "wait 8.5");
		// By 8.5 s without clicks a drop has happened, so gravity must lie between 50 and 40 steps
		// (-4.905 to -3.924).
		Assert.InRange(Physics.gravity.y, -0.0981f * 50, -0.0981f * 40);
	}

	[Fact]
	public void ANewCanComesAfter20SecondsWithoutADropUntilNineAreInPlay()
	{
		var game = Unlocked();
		game.Run(ToSurvival + "wait 5; " + KeepUp(120) + "show");
		// After 24 s of keeping up there is still one can, and after 30 s there are two.
		Assert.Single(game.After("\nshow ").Split('\n'), l => l.StartsWith("object Lata(Clone)"));
		game.Run(ToSurvival + "wait 5; " + KeepUp(150) + "show");
		Assert.Equal(2, game.After("\nshow ").Split('\n').Count(l => l.StartsWith("object Lata(Clone)")));
		Assert.Contains("sound SurvivalScript.sonidoNuevaLata", game.Output);
		// Nine cans in the air for three minutes are beyond clicks by name: the game's own timer
		// ticks stand in for those minutes, a second of frames after each 20 s.
		game.Run(ToSurvival + "wait 5");
		// The survival script on the main camera is fetched so that its timer can be called
		// directly.
		var script = (SurvivalScript)Camera.main.gameObject.GetComponent(typeof(SurvivalScript));
		var output = new StringWriter();
		// Output is redirected so that only what these ticks and frames print is searched for
		// errors.
		Engine.Out = output;
		for (int can = 0; can < 9; can++)
		{
			for (int tick = 0; tick <= 100; tick++) script.timer();
			for (int frame = 0; frame < 60; frame++) Engine.Frame();
		}
		Assert.DoesNotContain("error", output.ToString());
		// The first can plus one from each of nine rounds would make ten, so counting nine checks
		// the limit.
		Assert.Equal(9, Engine.SceneObjects.Count(g => g.name == "Lata(Clone)"));
	}

	/// <summary>Three streaks of four hits, each followed by 7 s: 46 points in all.</summary>
	static string Streaks() { return string.Concat(Enumerable.Repeat(KeepUp(4) + "wait 7; ", 3)); }

	[Fact]
	public void ResultCountsUpWhatTheDropsLeaveSavesTheHiScoreAndTellsANewRecordOnce()
	{
		var game = Unlocked();
		// Per the asserts, the drops leave 6 of the 46 streak points. That 6 is shown, stored as
		// the hi-score and announced as a new record.
		game.Run(ToSurvival + "wait 5; " + Streaks() + "wait 50; show; click SelloRestart; wait 0.5");
		Assert.Equal("6", game.Pref("SurvivalHiScore"));
		Assert.Contains("text=\"6\"", game.Shown("Puntuacion"));
		Assert.Contains("text=\"New Hi-score!\"", game.Shown("HiScore"));
		// The new-record sound must play exactly once, not on every frame of the result screen.
		Assert.Single(game.Output.Split('\n'), l => l.StartsWith("sound SurvivalResultScript.sonidos[1]"));
		Assert.Contains("scene Survival_EN", game.After("gui SelloRestart"));
		// The second run scores the same 6 on the same profile, so no new record is set: the
		// screen shows the stored "Hi-score: 6" and plays no record sound.
		game.Run(ToSurvival + "wait 5; " + Streaks() + "wait 50; show; click SelloMenu; wait 0.5");
		Assert.Contains("text=\"Hi-score: 6\"", game.Shown("HiScore"));
		Assert.DoesNotContain("sound SurvivalResultScript.sonidos[1]", game.Output);
		Assert.Contains("scene LevelSelect_EN", game.After("gui SelloMenu"));
	}
}

/// <summary>Job 14: FPS counter (FPSScript).</summary>
public class FpsTests
{
	const string ToLevel1 = "wait 7; click Play; wait 2; click Level1; wait 3; show";

	[Fact]
	public void WithTheOptionOnAWindowShowsTheFrameRateInGreenYellowOrRed()
	{
		var game = new Game();
		game.Run("wait 1");
		// The pref is set only after a first run has written the defaults. --prueba is passed
		// because outside a test build the FPS option is forced off (see StartTests).
		game.Set("FPS=1");
		game.Run(ToLevel1, "--prueba");
		// The colours are Unity's Color.green, Color.yellow and Color.red. --video fixes the frame
		// rate, so 20 gives yellow and 15 gives red.
		Assert.Contains("drawn label \"60.0 FPS\" RGBA(0.000, 1.000, 0.000, 1.000)", game.Output);
		game.Run(ToLevel1, "--prueba", "--video", "20");
		Assert.Contains("drawn label \"20.0 FPS\" RGBA(1.000, 0.920, 0.016, 1.000)", game.Output);
		game.Run(ToLevel1, "--prueba", "--video", "15");
		Assert.Contains("drawn label \"15.0 FPS\" RGBA(1.000, 0.000, 0.000, 1.000)", game.Output);
	}

	[Fact]
	public void WithTheOptionOffNothingIsDrawn()
	{
		var game = new Game();
		// Run returns the output of that run, so the default profile draws nothing.
		Assert.DoesNotContain("drawn", game.Run(ToLevel1));
	}
}

/// <summary>Job 16: ads in the free edition on a phone.</summary>
public class AdTests
{
	[Fact]
	public void TheAdHidesInOptionsAndPlayShowsAgainAtTheEndAndEscapeTogglesIt()
	{
		var game = new Game();
		game.Run("wait 7; click Options; wait 2; show; click Back; wait 1.1", "--handheld");
		// Between the Options scene loading and the next camera clip sound, no ad GUI is drawn.
		Assert.DoesNotContain("gui AdMobPlugin", game.After("scene Opciones_EN").Split("sound Main Camera.clip")[0]);
		// The plugin object still exists while hidden, so it is hidden rather than destroyed.
		Assert.True(UnityEngine.GameObject.Find("AdMobPlugin") != null);
		// The dumps are taken at the level start, at pause, at unpause and after 40 s, which is at
		// the end of the level.
		game.Run("wait 7; click Play; wait 2; click Level1; wait 2; show; key escape; show; key escape; show; wait 40; show", "--handheld");
		string[] shows = game.Output.Split("\nshow ");
		Assert.DoesNotContain("gui AdMobPlugin", shows[1]);
		Assert.Contains("gui AdMobPlugin", shows[2]);
		Assert.DoesNotContain("gui AdMobPlugin", shows[3]);
		Assert.Contains("gui AdMobPlugin", shows[4]);
	}
}
