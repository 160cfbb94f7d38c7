using Xunit;

/// <summary>Jobs 8 and 9: level play (JuegoScript, LataScript, CuentaScript, PuntosScript,
/// TimeUpScript) and the level result (LevelResultScript).</summary>
public class LevelTests
{
	const string ToLevel1 = "wait 7; click Play; wait 2; click Level1; wait 2; ";

	[Fact]
	public void CountdownFallingCanScoredHitsFloorPenaltiesClockTimeUpAndResult()
	{
		var game = new Game();
		game.Run(ToLevel1 + "wait 1.5; show; wait 3; show; click Lata(Clone); click Lata(Clone); show; wait 30.5; show; wait 4; show", "--prueba");
		string[] shows = game.Output.Split("\nshow ");
		Assert.Contains("gui Cuenta(Clone) texture=texB3", shows[1]);
		Assert.Contains("object Lata(Clone) (0.00, 4.00, -6.00)", shows[1]);
		Assert.Contains("texture=texA3", shows[1]);
		Assert.Contains("gui Cuenta(Clone) texture=texGO", shows[2]);
		Assert.Contains("gui Puntos(Clone) texture=texPlus", shows[3]);
		Assert.Contains("gui Puntos(Clone) texture=texV2", shows[3]);
		Assert.Contains(", -2.20, -6.00)", shows[4]);
		Assert.Contains("gui TimeUp(Clone)", shows[4]);
		Assert.Contains("texture=texA0", shows[4]);
		Assert.Contains("gui LevelCompleted(Clone)", shows[5]);
		Assert.True(game.Output.Split("sound JuegoScript.sonidosPuntos").Length > 5, "a can on the floor costs points every 3 s");
		Assert.Contains("Level 1: points 100, shots 2, hits 2, accuracy 100%, drops ", game.Pref("DebugData"));
	}

	[Fact]
	public void EachCanOnTheFloorCostsPointsOfItsOwn()
	{
		var game = SurvivalTests.Unlocked();
		game.Run("wait 7; click Play; wait 2; click Level8; wait 21; show; wait 9");
		Assert.Equal(6, game.After("\nshow ").Split("sound JuegoScript.sonidosPuntos").Length - 1);
	}

	[Fact]
	public void AMissHalvesTheAccuracyBonusAndBelowTheFirstTargetTheLevelFails()
	{
		var game = new Game();
		game.Run(ToLevel1 + "wait 4.5; click Lata(Clone); click 10 10; wait 36; show; click SelloNext; wait 1", "--prueba");
		Assert.Contains("Level 1: points 50, shots 2, hits 1, accuracy 50%", game.Pref("DebugData"));
		Assert.Contains("gui LevelFailed(Clone)", game.Output);
		Assert.Contains("texture=texNext0", game.Shown("SelloNext"));
		Assert.Equal("1", game.Pref("Level"));
		Assert.DoesNotContain("scene", game.After("scene Juego_EN"));
		Assert.Equal("50", game.Pref("Lvl1HiScore"));
	}

	[Fact]
	public void ResultCountsUpShowsHatsSavesTheHiScoreAndNextGoesToTheNextLevel()
	{
		var game = new Game();
		game.Run(ToLevel1 + "wait 4.5; click Lata(Clone); wait 39; show; click SelloNext; wait 1");
		Assert.Contains("text=\"100\"", game.Shown("Puntuacion"));
		Assert.Contains("text=\"New Hi-score!\"", game.Shown("HiScore"));
		Assert.DoesNotContain("alpha=0.00", game.Shown("Hat1"));
		Assert.Contains("alpha=0.00", game.Shown("Hat2"));
		Assert.Equal("100", game.Pref("Lvl1HiScore"));
		Assert.Equal("2", game.Pref("Level"));
		Assert.Contains("scene Juego_EN", game.After("gui Hat3"));
	}

	[Fact]
	public void ALowerScoreKeepsTheStoredHiScoreWhichStillOpensNext()
	{
		var game = new Game("es-ES");
		game.Run("wait 1");
		game.Set("Lvl1HiScore=500");
		game.Run(ToLevel1 + "wait 40; show; click SelloRestart; wait 1");
		Assert.Equal("500", game.Pref("Lvl1HiScore"));
		Assert.Contains("text=\"Hi-score: 500\"", game.Shown("HiScore"));
		Assert.Contains("gui LevelFailed(Clone)", game.Output);
		Assert.Contains("texture=texNext1", game.Shown("SelloNext"));
		Assert.Contains("scene Juego_ES", game.After("gui SelloNext"));
	}

	[Fact]
	public void ANewRecordReadsInSpanishAndMenuGoesToLevelSelect()
	{
		var game = new Game("es-ES");
		game.Run(ToLevel1 + "wait 4.5; click Lata(Clone); wait 39; show; click SelloMenu; wait 1");
		Assert.Contains("text=\"¡Nuevo Récord!\"", game.Shown("HiScore"));
		Assert.Contains("scene LevelSelect_ES", game.After("gui HiScore"));
	}

	[Fact]
	public void AfterTheLastLevelNextGoesToSurvivalOnceCongratulationsWereSeen()
	{
		var game = new Game();
		game.PassEveryLevel("Congratulations=1");
		game.Run("wait 7; click Play; wait 2; click Level21; wait 2; wait 100; click SelloNext; wait 1");
		Assert.Contains("scene Survival_EN", game.After("scene Juego_EN"));
	}
}
