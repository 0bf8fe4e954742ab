/*
 * Drives the built scene with Commands taps and frame steps, then checks what each screen shows
 * and what it writes into GameData, the wallet, the player and the loadouts. Each test starts from
 * TestScene.Home, which boots on a fresh data folder unless a folder is passed in. Passing back a
 * returned folder acts as a restart that reloads the saved state. The frame waits between taps let
 * each screen change finish before the next tap or assertion.
 */
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test a screen job, through the scene SceneBuilder builds.
public class ScreenTests
{
    /// <summary>
    /// True when any button that Commands.VisibleButtons returns has this GameObject name;
    /// StartTests uses it too.
    /// </summary>
    internal static bool Visible(string name)
    {
        return Commands.VisibleButtons().Any(b => b.name == name);
    }

    [Fact]
    public void HomeShowsShopSettingsAndBoxOnlyAfterTheTutorial()
    {
        // The folder is kept so that the second Home boots on the same save.
        string dir = TestScene.Home(tutorialShown: false);
        Assert.True(Visible("playButton"));
        Assert.False(Visible("settingsButton") || Visible("coinsButton") || Visible("skinnerBoxButton"));

        // Home(dir, false) below won't set the flag itself, so the buttons can only appear if this
        // saved value is read back from disk on the reboot.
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
        // With 250 coins, both powers are affordable and together cost 200.
        Assert.Equal("Total: 200", UnityEngine.Object.FindObjectOfType<PregamePowerUpsViewController>().totalCostText.text);

        Assert.True(Commands.Tap("playButton"));
        Commands.Frames(120);
        // 250 − 200 = 50: pressing play charges the selected powers' total.
        Assert.Equal(50, GameData.Instance.GetWallet().coins);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PregamePowerUpsViewController>());
        Assert.True(PlayerController.Instance().IsPlaying);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<UIController>());
        // The bought shield carries into the run, which consumed it: the next run must buy it again.
        Assert.Equal(1, PlayerController.Instance()._health.remainingHits);
        Assert.True(LoadOutManager.IsPowerSelected(SpecialPower.BubbleShield));
        Assert.False(LoadOutManager.IsPowerSelected(SpecialPower.CoinBoost));
        Assert.False(GameData.Instance.HasPurchasedItem(GameCurrencyPurchasableItem.BubbleShield));
    }

    [Fact]
    public void SettingsSoundToggleSurvivesARestart()
    {
        // The returned folder lets the reboot below read the toggled setting back from disk.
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
        // Going back removes the credits controller entirely rather than just hiding it.
        Assert.Null(UnityEngine.Object.FindObjectOfType<CreditsViewController>());
        Assert.True(Visible("creditsButton"));
    }

    [Fact]
    public void AMissionClaimedOnGameOverPays()
    {
        TestScene.Home();
        // The first active mission is marked completed by hand, and skipRevive sends the death
        // straight to game over, where the claim button is offered.
        MissionProgress mission = GameData.Instance.missionManager.ActiveMissions()[0];
        mission.completed = true;
        Debugging.Instance.skipRevive = true;
        Commands.Tap("playButton");
        Commands.Frames(30);
        Commands.Tap("playButton");
        Commands.Frames(180);
        GameObject enemy = UnityEngine.Object.Instantiate(PrefabFetcher.Instance.enemies.moose);
        // The moose is placed 2 units ahead on z, in the running player's path.
        enemy.transform.position = PlayerController.Instance().transform.position + new Vector3(0f, 0f, 2f);
        Commands.Frames(240);

        Assert.True(Commands.Tap("claimButton"));
        // Home started the wallet at 0 coins, so after the claim it holds exactly the mission's
        // reward.
        Assert.Equal(mission.GetMission().coinReward, GameData.Instance.GetWallet().coins);
        Assert.DoesNotContain(mission, GameData.Instance.missionManager.ActiveMissions());
    }

    [Fact]
    public void ComicPagesThroughItsPanelsThenCompletes()
    {
        TestScene.Home();
        Comic comic = Comic.ComicA();
        bool done = false;
        // done flips only when the completion callback runs, which lets the loop check that no
        // panel but the last one ends the comic.
        ComicViewController vc = ComicViewController.ShowComic(comic, false, () => done = true);
        Commands.Frames(2);
        // Starts at 1 because panel 0 is already shown when the comic opens, so each tap should
        // bring up panel i.
        for (int i = 1; i < comic.panels.Count; i++)
        {
            Assert.True(Commands.Tap("nextButton"));
            Assert.Equal(Resources.Load<Sprite>(comic.panels[i].resourcePath), vc.panelImage.sprite);
            Assert.False(done);
        }
        // A tap on the last panel runs the callback and removes the controller.
        Assert.True(Commands.Tap("nextButton"));
        Assert.True(done);
        Assert.Null(UnityEngine.Object.FindObjectOfType<ComicViewController>());
    }
}
