/*
 * Runs the game briefly with screenshot or video flags and counts the PNG files written to
 * game.Folder.
 */
using System.IO;
using Xunit;

/// <summary>Job 15: screenshots (ScreenShotScript).</summary>
public class ScreenshotTests
{
	[Fact]
	public void EveryRateSecondsANumberedFileNamedWithTheLanguage()
	{
		var game = new Game();
		// A rate of 2 over 5 s gives files 1 and 2 but not 3.
		game.Run("wait 5", "--screenshots", "2");
		Assert.True(File.Exists(Path.Combine(game.Folder, "keepemup_EN_1.png")));
		Assert.True(File.Exists(Path.Combine(game.Folder, "keepemup_EN_2.png")));
		Assert.False(File.Exists(Path.Combine(game.Folder, "keepemup_EN_3.png")));
	}

	[Fact]
	public void VideoModeWritesOneFileAFrameAtTheFixedRate()
	{
		var game = new Game();
		game.Run("wait 1", "--video", "30");
		// A fixed rate of 30 for 1 s gives exactly 30 frames, each written as a file.
		Assert.Equal(30, Directory.GetFiles(game.Folder, "keepemup_video_EN_*.png").Length);
	}
}
