using System.IO;
using Player;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The start's jobs that ScreenTests don't already take (they all open the game and reach home).
public class StartTests
{
    // Runs until the tutorial shows the step, then does what it asks.
    static void OnStep(TutorialViewController tutorial, TutorialStep step, System.Action act)
    {
        for (int i = 0; i < 1200 && tutorial.messageText.text != step.text; i++)
        {
            Commands.Frames(1);
        }
        Assert.Equal(step.text, tutorial.messageText.text);
        act();
    }

    [Fact]
    public void FirstRunLeadsThroughTheTutorialWhichIsThenShown()
    {
        TestScene.Home(tutorialShown: false);
        TestScene.Play();
        TutorialViewController tutorial = Object.FindObjectOfType<TutorialViewController>();
        Assert.Equal(TutorialStep.introStep1.text, tutorial.messageText.text);
        Assert.Equal(0f, Time.timeScale);

        Assert.True(Commands.Tap("nextButton"));
        Assert.Equal(TutorialStep.introStep2.text, tutorial.messageText.text);
        Commands.Frames(40);
        Assert.True(Commands.Tap("nextButton"));
        Assert.Equal(TutorialStep.introStep3.text, tutorial.messageText.text);
        Commands.Frames(40);
        Assert.True(Commands.Tap("nextButton"));
        Commands.Frames(120);
        Assert.True(Time.timeScale > 0f && PlayerController.Instance().IsPlaying);

        // A death in the tutorial flashes the screen white for half a second, though time stands still, and the
        // run goes on from the restart point.
        GameObject moose = Object.Instantiate(PrefabFetcher.Instance.enemies.moose);
        moose.transform.position = PlayerController.Instance().transform.position + new Vector3(0f, 0f, 2f);
        for (int i = 0; i < 120 && !tutorial.whiteOverlay.gameObject.activeSelf; i++)
        {
            Commands.Frames(1);
        }
        Assert.Equal(0f, Time.timeScale);
        Commands.Frames(36);
        Assert.False(tutorial.whiteOverlay.gameObject.activeSelf);
        Assert.True(PlayerController.Instance().IsPlaying);
        Object.Destroy(moose);

        // The tutorial segment's triggers bring each step; the player does what it asks.
        OnStep(tutorial, TutorialStep.swipeLeft, () => Commands.Swipe("left"));
        Assert.Equal(1, PlayerController.Instance().GetCurrentLane());
        OnStep(tutorial, TutorialStep.swipeRight, () => Commands.Swipe("right"));
        OnStep(tutorial, TutorialStep.swipeUp, () => Commands.Swipe("up"));
        OnStep(tutorial, TutorialStep.sawMode, () => { Commands.Hold(); Commands.Release(); });
        OnStep(tutorial, TutorialStep.coins, () => Assert.True(Commands.Tap("nextButton")));
        // Left undone, the second saw prompt closes by itself; a hold at the next prompt doesn't close that one.
        OnStep(tutorial, TutorialStep.sawMode2, () => Commands.Frames(60 * 7));
        OnStep(tutorial, TutorialStep.nuts, () => { Commands.Hold(); Commands.Release(); });
        Commands.Frames(40);
        Assert.Equal(0f, Time.timeScale);
        foreach (TutorialStep step in new[] { TutorialStep.nuts, TutorialStep.upgradeAbilities, TutorialStep.final })
        {
            Assert.False(GameData.Instance.HasShownTutorial);
            OnStep(tutorial, step, () => Assert.True(Commands.Tap("nextButton")));
            Commands.Frames(40);
        }
        Assert.True(GameData.Instance.HasShownTutorial);
        Commands.Frames(240);
        Assert.Null(Object.FindObjectOfType<TutorialViewController>());
        Assert.True(PlayerController.Instance().IsPlaying);
    }

    // An enemy from PrefabFetcher placed in the running player's path, a little way into the run, kills the player.
    static void DieOnAnEnemy()
    {
        Commands.Frames(60);
        GameObject enemy = Object.Instantiate(PrefabFetcher.Instance.enemies.moose);
        enemy.transform.position = PlayerController.Instance().transform.position + new Vector3(0f, 0f, 2f);
        Commands.Frames(180);
        Assert.NotNull(Object.FindObjectOfType<ReviveViewController>());
        Assert.Null(Object.FindObjectOfType<GameOverViewController>());
    }

    [Fact]
    public void DeathOffersAReviveThenGameOverSavesTheSessionAndGoesHome()
    {
        string dir = TestScene.Home();
        TestScene.Play();
        DieOnAnEnemy();
        Assert.True(Commands.Tap("acceptDeathButton"));
        Commands.Frames(60);
        GameOverViewController gameOver = Object.FindObjectOfType<GameOverViewController>();
        GameData saved = (GameData)PersistenceController.LoadAndDeserialize(Path.Combine(dir, "gamedata.dat"));
        Assert.Single(saved.gameSessions);
        Assert.Equal(saved.gameSessions[0].score.FormattedInt(), gameOver.scoreText.text);
        Assert.Contains("Moose", saved.gameSessions[0].objectKilledTag);

        Assert.True(Commands.Tap("homeButton"));
        Commands.Frames(60);
        Assert.Null(Object.FindObjectOfType<GameOverViewController>());
        Assert.True(ScreenTests.Visible("settingsButton"));

        // The next run's death, left to the revive countdown, ends the same way.
        TestScene.Play();
        DieOnAnEnemy();
        Commands.Frames(60 * (int)(GameRevive.secondsToRevive + 2));
        Assert.Null(Object.FindObjectOfType<ReviveViewController>());
        Assert.NotNull(Object.FindObjectOfType<GameOverViewController>());
        Assert.Equal(2, GameData.Instance.gameSessions.Count);
    }

    [Fact]
    public void ReviveSpendsTheGemsAndTheRunGoesOnAndGemsBoughtOnTheReviveScreenPayForTheDearerSecond()
    {
        TestScene.Home();
        int firstCost = GameRevive.GemCostOfRevive(1);
        GameData.Instance.UpdateWallet(0, firstCost);
        TestScene.Play();
        DieOnAnEnemy();
        Assert.True(Commands.Tap("reviveButton"));
        Commands.Frames(120);
        Assert.True(PlayerController.Instance().IsPlaying);
        Assert.Equal(0, GameData.Instance.GetWallet().gems);

        // A revive runs on in super saw; once it ends, the second death costs more, and with an empty wallet the
        // revive can't be pressed until gems are bought.
        for (int i = 0; i < 1800 && PlayerController.Instance().superSawModeActive; i++)
        {
            Commands.Frames(1);
        }
        DieOnAnEnemy();
        Assert.True(int.Parse(Object.FindObjectOfType<ReviveViewController>().reviveCostText.text) > firstCost);
        Assert.False(ScreenTests.Visible("reviveButton"));
        Assert.True(Commands.Tap("currencyButton"));
        Commands.Frames(30);
        StandInStore.AcceptPurchases = true;
        Assert.True(Commands.Tap("gem1Button"));
        Commands.Frames(60);
        Assert.True(Commands.Tap("reviveButton"));
        Commands.Frames(120);
        Assert.True(PlayerController.Instance().IsPlaying);
    }
}
