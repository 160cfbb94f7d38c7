using Xunit;

/// <summary>Job 3: main menu (MenuPrincipalScript), and the test build's debug data it sends.</summary>
public class MenuTests
{
	[Fact]
	public void PlayOptionsAndAboutLoadTheirScreensAfterTheFade()
	{
		var game = new Game();
		game.Run("wait 7; click Options; wait 0.9");
		Assert.DoesNotContain("scene", game.After("scene MenuPrincipal_EN"));
		game.Run("wait 7; click Options; wait 1.1");
		Assert.Contains("scene Opciones_EN", game.After("scene MenuPrincipal_EN"));
		game.Run("wait 7; click About; wait 1.1");
		Assert.Contains("scene About_EN", game.After("scene MenuPrincipal_EN"));
		game.Run("wait 7; click Play; wait 1.1");
		Assert.Contains("scene LevelSelect_EN", game.After("scene MenuPrincipal_EN"));
	}

	[Fact]
	public void OnAPhoneExitAndEscapeQuitAndHideTheAd()
	{
		var game = new Game();
		game.Run("wait 7; show; click Exit; wait 0.5; show; wait 1", "--handheld");
		string[] shows = game.After("scene MenuPrincipal_EN").Split("sound Main Camera.clip");
		Assert.Contains("gui AdMobPlugin", shows[0]);
		Assert.DoesNotContain("gui AdMobPlugin", shows[1]);
		Assert.EndsWith("quit", game.Output.Trim());
		Assert.EndsWith("quit", game.Run("wait 7; key escape; wait 1.1", "--handheld").Trim());
	}

	[Fact]
	public void OnADesktopExitAndEscapeDoNothing()
	{
		var game = new Game();
		string output = game.Run("wait 7; click Exit; key escape; wait 2");
		Assert.DoesNotContain("quit", output);
	}

	[Fact]
	public void QuittingATestBuildSendsTheDeviceAndGameLinesAndClearsThem()
	{
		var game = new Game();
		game.Run("wait 7; click Play; wait 2; click Level1; wait 7; click Lata(Clone); wait 40; click SelloMenu; wait 2; key escape; wait 2; key escape; wait 2", "--prueba", "--handheld");
		string mail = game.After("open mailto:?subject=Debug%20data&body=").Split('\n')[0];
		Assert.Contains(System.Uri.EscapeDataString("Handheld Stand-in graphics 1280x720\nLevel 1: points "), mail);
		Assert.Contains(System.Uri.EscapeDataString(", shots 1, hits 1, accuracy 100%, drops "), mail);
		Assert.Contains(System.Uri.EscapeDataString(", res 0, aa 0, af 0, vsync 1\n"), mail);
		Assert.Equal("", game.Pref("DebugData"));
	}

	[Fact]
	public void WithSendOffNothingIsSent()
	{
		var game = new Game();
		game.Prefs("Build=20; SEND=0");
		Assert.DoesNotContain("open mailto", game.Run("wait 7; key escape; wait 2", "--prueba", "--handheld"));
		Assert.StartsWith("Handheld", game.Pref("DebugData"));
	}
}
