using System;
using System.IO;
using Player;
using Xunit;

// The scene the start builds, reached the way the program reaches it; every test goes through here.
static class TestScene
{
    // A new process on dataDir (a fresh folder if null): the start scene is shown.
    internal static string Boot(string dataDir = null)
    {
        dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Commands.ResetInput();
        SceneBuilder.Boot(dataDir);
        return dataDir;
    }

    // Boots, presses start and waits on the home screen.
    internal static string Home(string dataDir = null, bool tutorialShown = true, int coins = 0)
    {
        dataDir = Boot(dataDir);
        if (tutorialShown)
        {
            GameData.Instance.HasShownTutorial = true;
        }
        GameData.Instance.UpdateWallet(coins, 0);
        Commands.Frames(2);
        Assert.True(Commands.Tap("startButton"));
        Commands.Frames(60);
        return dataDir;
    }

    // From home: play opens pre-game, whose play starts a run; waits until the player runs (at most 10 s).
    internal static PlayerController Play()
    {
        Assert.True(Commands.Tap("playButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("playButton"));
        PlayerController player = PlayerController.Instance();
        for (int i = 0; i < 600 && !player.IsPlaying; i++)
        {
            Commands.Frames(1);
        }
        return player;
    }
}
