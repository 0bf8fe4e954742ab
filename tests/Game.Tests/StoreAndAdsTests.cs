/*
 * Exercises shop purchases through StandInStore and rewarded ads through Advertisement's
 * StandInAdReady and StandInResult switches. Each test checks the wallet, the modal message or
 * GameData's shown-ad records. In the coin test, the first tap shows that a purchase fails until
 * AcceptPurchases is set.
 */
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// The shop's purchases over the billing stand-in and rewarded ads over the ads stand-in.
public class StoreAndAdsTests
{
    /// <summary>
    /// The ad context key, shared by the ShownAd lookup and the AdManager call.
    /// </summary>
    const string WatchForCoins = "adContenxtWatchForCoins";

    // Home's coins button opens the shop.
    static void OpenShop()
    {
        TestScene.Home();
        Assert.True(Commands.Tap("coinsButton"));
        Commands.Frames(30);
    }

    /// <summary>
    /// Matches by prefix across every open ModalViewController.
    /// </summary>
    static bool ModalSays(string start)
    {
        return Object.FindObjectsOfType<ModalViewController>().Any(m => m.messageText.text.StartsWith(start));
    }

    [Fact]
    public void CoinBoxPaysIntoTheWalletOnlyWhenTheStoreAccepts()
    {
        OpenShop();
        Assert.True(Commands.Tap("coin1Button"));
        Commands.Frames(60);
        // The wallet began at 0 from Home's default, so a refused purchase leaves it at 0.
        Assert.Equal(0, GameData.Instance.GetWallet().coins);
        Assert.True(ModalSays("Transaction failed"));

        StandInStore.AcceptPurchases = true;
        Assert.True(Commands.Tap("coin1Button"));
        Commands.Frames(60);
        // The expected amount is read from GameVariables, so the test follows the configured coin
        // box size.
        int coins = Singleton<GameVariables>.Instance.shopItems.coinBox1;
        Assert.Equal(coins, GameData.Instance.GetWallet().coins);
        Assert.True(ModalSays("Transaction success"));
        // Home's wallet display follows the change.
        Assert.Equal(CurrencyButton.FormatCount(coins), Object.FindObjectOfType<HomeViewController>().coinsButton.GetComponent<CurrencyButton>().coinsText.text);
    }

    [Fact]
    public void FinishedAdIsRecordedAndCountsTheGamesSince()
    {
        OpenShop();
        // This session starts before the ad is shown, so it must not count toward
        // GamesPlayedSinceAd.
        GameData.Instance.AppendGameSession(new GameSession { startTime = PersistedDateTime.Now() });
        Advertisement.StandInAdReady = true;
        Advertisement.StandInResult = ShowResult.Finished;
        Assert.True(Commands.Tap("watchAdButton"));

        ShownAd ad = ShownAd.MostRecentlyShownAd(WatchForCoins);
        Assert.NotNull(ad);
        // Once the ad is recorded, the button can't be tapped, so Tap returns false.
        Assert.False(Commands.Tap("watchAdButton"));
        Assert.Equal(0, ad.GamesPlayedSinceAd());
        // A session starting one second after the ad's date is the first one to count, taking the
        // result from 0 to 1.
        PersistedDateTime later = new PersistedDateTime { value = ad.date.value.AddSeconds(1) };
        GameData.Instance.AppendGameSession(new GameSession { startTime = later });
        Assert.Equal(1, ad.GamesPlayedSinceAd());

        // A day and an hour later the shop offers the ad again.
        ad.date.value = System.DateTime.Now.AddHours(-25);
        // The shop is closed and reopened before the tap, so the offer is checked again against
        // the moved date.
        Assert.True(Commands.Tap("backButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("coinsButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("watchAdButton"));
    }

    [Fact]
    public void WithNoAdReadyTheCallerHearsNotReadyAndNothingIsRecorded()
    {
        TestScene.Boot();
        // Each flag starts at the opposite of its expected value, so the assertions prove the
        // callback really set it.
        bool heardNotReady = false, heardSuccess = true;
        AdManager.ShowFullRewardedAd(WatchForCoins, (context, result, success, notReady) =>
        {
            heardNotReady = notReady;
            heardSuccess = success;
        });
        // Checked right after the call, so the callback must have run before ShowFullRewardedAd
        // returned.
        Assert.True(heardNotReady);
        Assert.False(heardSuccess);
        Assert.Empty(GameData.Instance.GetShownAds());
    }

    [Fact]
    public void RestoringThePayToWinPurchaseFromSettingsUnlocksEverything()
    {
        TestScene.Home();
        // The store returns this product id on restore, and settings' restore button must map it
        // to the unlock flag.
        StandInStore.RestorablePurchases.Add("unlockeverything");
        Assert.True(Commands.Tap("settingsButton"));
        Commands.Frames(30);
        Assert.True(Commands.Tap("restorePurchasesButton"));
        Commands.Frames(60);
        Assert.True(GameData.Instance.hasPayedToUnlockEverything);
        Assert.True(ModalSays("Restore success"));
    }
}
