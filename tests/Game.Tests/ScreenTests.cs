using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 10: one short test a screen job, through the scene SceneBuilder builds.
public class ScreenTests
{
    internal static bool Visible(string name)
    {
        return Commands.VisibleButtons().Any(b => b.name == name);
    }

    [Fact]
    public void HomeShowsShopSettingsAndBoxOnlyAfterTheTutorial()
    {
        string dir = TestScene.Home(tutorialShown: false);
        Assert.True(Visible("playButton"));
        Assert.False(Visible("settingsButton") || Visible("coinsButton") || Visible("skinnerBoxButton"));

        GameData.Instance.HasShownTutorial = true;
        GameData.Instance.Save();
        TestScene.Home(dir, false);
        Assert.True(Visible("settingsButton") && Visible("coinsButton") && Visible("skinnerBoxButton"));
    }

    [Fact]
    public void PregameSelectsAffordablePowersAndPlaySpendsThem()
    {
        TestScene.Home(coins: 250);
        Assert.True(Commands.Tap("playButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("bubbleButton"));
        Assert.True(Commands.Tap("coinBoostButton"));
        Assert.Equal("Total: 200", UnityEngine.Object.FindObjectOfType<PregamePowerUpsViewController>().totalCostText.text);

        Assert.True(Commands.Tap("playButton"));
        Commands.Frames(120);
        Assert.Equal(50, GameData.Instance.GetWallet().coins);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PregamePowerUpsViewController>());
        Assert.True(PlayerController.Instance().IsPlaying);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<UIController>());
    }

    [Fact]
    public void SettingsSoundToggleSurvivesARestart()
    {
        string dir = TestScene.Home();
        Assert.True(Commands.Tap("settingsButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("audioButton"));
        Assert.False(SoundEffectsManager.Instance.soundEnabled);

        TestScene.Home(dir);
        Assert.False(SoundEffectsManager.Instance.soundEnabled);
    }

    [Fact]
    public void CreditsOpenAndGoBack()
    {
        TestScene.Home();
        Commands.Tap("settingsButton");
        Commands.Frames(30);
        Assert.True(Commands.Tap("creditsButton"));
        Commands.Frames(30);
        Assert.True(UnityEngine.Object.FindObjectOfType<CreditsViewController>().gameObject.activeInHierarchy);

        Assert.True(Commands.Tap("backButton"));
        Commands.Frames(30);
        Assert.Null(UnityEngine.Object.FindObjectOfType<CreditsViewController>());
        Assert.True(Visible("creditsButton"));
    }

    [Fact]
    public void SkinnerBoxOpensAndPays()
    {
        string dir = TestScene.Home();
        GameData.Instance.ResetSkinnerBox(); // as a rewarded ad does; a new install waits for its first box
        TestScene.Home(dir);
        Assert.True(Commands.Tap("skinnerBoxButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("tapButton"));
        Commands.Frames(180);
        int coins = GameData.Instance.GetWallet().coins;
        Assert.True(coins > 0);
        Assert.Equal(coins + " Coins!", UnityEngine.Object.FindObjectOfType<SkinnerBoxViewController>().rewardText.text);
        Assert.True(Commands.Tap("homeButton"));
        Commands.Frames(30);
        Assert.True(Visible("skinnerBoxButton"));
    }

    [Fact]
    public void ShopCoinPackFailsUnpaidWithAMessage()
    {
        TestScene.Home();
        Assert.True(Commands.Tap("coinsButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("coin1Button"));
        Commands.Frames(60);
        Assert.Contains("Transaction failed", Commands.Screen());
        Assert.Equal(0, GameData.Instance.GetWallet().coins);
    }

    [Fact]
    public void GameOverShowsTheTallyAndAClaimedMissionPays()
    {
        TestScene.Home();
        MissionProgress mission = GameData.Instance.missionManager.ActiveMissions()[0];
        mission.completed = true;
        Debugging.Instance.skipRevive = true;
        Commands.Tap("playButton");
        Commands.Frames(30);
        Commands.Tap("playButton");
        Commands.Frames(180);
        GameObject enemy = UnityEngine.Object.Instantiate(PrefabFetcher.Instance.enemies.moose);
        enemy.transform.position = PlayerController.Instance().transform.position + new Vector3(0f, 0f, 2f);
        Commands.Frames(240);

        GameOverViewController gameOver = UnityEngine.Object.FindObjectOfType<GameOverViewController>();
        Assert.Contains("Enemies: 0", gameOver.tallyText.text);
        Assert.Equal(GameData.Instance.gameSessions[0].score.FormattedInt(), gameOver.scoreText.text);
        Assert.True(Commands.Tap("claimButton"));
        Assert.Equal(mission.GetMission().coinReward, GameData.Instance.GetWallet().coins);
        Assert.DoesNotContain(mission, GameData.Instance.missionManager.ActiveMissions());
    }

    [Fact]
    public void ComicPagesThroughItsPanelsThenCompletes()
    {
        TestScene.Home();
        Comic comic = Comic.ComicA();
        bool done = false;
        ComicViewController vc = ComicViewController.ShowComic(comic, false, () => done = true);
        Commands.Frames(2);
        for (int i = 1; i < comic.panels.Count; i++)
        {
            Assert.True(Commands.Tap("nextButton"));
            Assert.Equal(Resources.Load<Sprite>(comic.panels[i].resourcePath), vc.panelImage.sprite);
            Assert.False(done);
        }
        Assert.True(Commands.Tap("nextButton"));
        Assert.True(done);
        Assert.Null(UnityEngine.Object.FindObjectOfType<ComicViewController>());
    }
}
