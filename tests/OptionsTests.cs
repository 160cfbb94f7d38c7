using Xunit;

/// <summary>Job 6: options (OptionsScript).</summary>
public class OptionsTests
{
	const string ToOptions = "wait 7; click Options; wait 2; ";

	[Fact]
	public void VolumeSegmentsMuteAndMaxAreSavedAndDrawn()
	{
		var game = new Game();
		game.Run(ToOptions + "click SFX3; click MuteMM; click TopeMIG; show");
		Assert.Equal("4 0 10", game.Pref("VolSFX") + " " + game.Pref("VolMM") + " " + game.Pref("VolMIG"));
		Assert.Equal(0.4f, UnityEngine.Camera.main.audio.volume, 3);
		Assert.Contains("texture=tex1", game.Shown("SFX3"));
		Assert.Contains("texture=tex0", game.Shown("SFX4"));
		Assert.Contains("texture=tex0", game.Shown("MM0"));
		Assert.Contains("texture=tex1", game.Shown("MIG9"));
		game.Run(ToOptions + "click MM4");
		Assert.Equal(0.5f, UnityEngine.GameObject.Find("Musica").audio.volume, 3);
	}

	[Fact]
	public void GraphicsTogglesApplyAtOnceAndTheResolutionTextShowsTheStoredSize()
	{
		var game = new Game();
		game.Run(ToOptions + "click AA0; click VS0; click AF0; click RES1; show");
		Assert.Equal("1 0 1 1", game.Pref("AA") + " " + game.Pref("VSync") + " " + game.Pref("AF") + " " + game.Pref("RES"));
		Assert.Equal(2, UnityEngine.QualitySettings.antiAliasing);
		Assert.Equal(0, UnityEngine.QualitySettings.vSyncCount);
		Assert.Equal(UnityEngine.AnisotropicFiltering.Enable, UnityEngine.QualitySettings.anisotropicFiltering);
		Assert.Contains("texture=tex1", game.Shown("RES1"));
		Assert.Contains("texture=tex0", game.Shown("RES0"));
		Assert.Contains("text=\"Full (1280x720)\"", game.Shown("RES0Desc"));
		Assert.Contains("text=\"Half (640x360)\"", game.Shown("RES1Desc"));
		game.Run(ToOptions + "click AA0");
		Assert.Equal("0", game.Pref("AA"));
		Assert.Equal(0, UnityEngine.QualitySettings.antiAliasing);
	}

	[Fact]
	public void TheTestBuildsFpsAndSendBoxesShowTheirState()
	{
		var game = new Game();
		game.Prefs("Build=20; FPS=0; SEND=1");
		game.Run(ToOptions + "show; click FPS0; show", "--prueba");
		Assert.Equal("1", game.Pref("FPS"));
		Assert.Contains("texture=tex1", game.Shown("FPS0"));
		Assert.Contains("texture=tex1", game.Shown("SEND0"));
		game.Run(ToOptions + "click FPS0; show", "--prueba");
		Assert.Equal("0", game.Pref("FPS"));
		Assert.Contains("texture=tex0", game.Shown("FPS0"));
	}

	[Fact]
	public void OutsideTheTestBuildTheBoxesAreHiddenAndDead()
	{
		var game = new Game();
		// 160 45 is where FPS0 stands in a test build.
		string output = game.Run(ToOptions + "show; click 160 45");
		foreach (string name in new[] { "BetaTesting", "FPS0", "FPS0Desc", "SEND0", "SEND0Desc" })
			Assert.DoesNotContain("gui " + name + " ", output);
		Assert.Equal("0", game.Pref("FPS"));
	}

	[Fact]
	public void BackAndEscapeReturnToTheMenu()
	{
		var game = new Game();
		game.Run(ToOptions + "click Back; wait 0.5");
		Assert.DoesNotContain("scene", game.After("scene Opciones_EN"));
		game.Run(ToOptions + "click Back; wait 1.1");
		Assert.Contains("scene MenuPrincipal_EN", game.After("scene Opciones_EN"));
		game.Run(ToOptions + "key escape; wait 1.1");
		Assert.Contains("scene MenuPrincipal_EN", game.After("scene Opciones_EN"));
	}
}
