/*
 * Checks that a name assigned to Videoplayer.File reads back unchanged.
 */
using GamestudioStartup;
using Xunit;

public class VideoplayerTests
{
    [Fact]
    public void VideoplayerHandsItsFileToThePlayer()
    {
        Videoplayer player = new Videoplayer();
        player.File = "intro.wmv";

        Assert.Equal("intro.wmv", player.File);
    }
}
