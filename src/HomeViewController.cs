/*
 * Sets up the home screen once its start completes: wires the coins, settings, skinner box and
 * feedback buttons, then shows or hides controls depending on whether the tutorial has been shown.
 * After the tutorial, the coins, skinner box and settings buttons appear, along with the shared
 * navigation buttons for saws, costumes and map. The skinner box button opens the box when it is
 * available and otherwise offers a rewarded ad that resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class HomeViewController : ViewController
{
    public Button settingsButton;

    public Button coinsButton;

    public Button skinnerBoxButton;
    SkinnerBoxButton skinnerButtonController;

    public Button feedbackButtonHome;

    public override void OnStartComplete()
    {
        // Must be found before the event subscription below; the button needs a SkinnerBoxButton
        // on itself or on a child.
        skinnerButtonController = skinnerBoxButton.GetComponentInChildren<SkinnerBoxButton>();

        coinsButton.onClick.AddListener(CoinsGemsButtonTouched);
        settingsButton.onClick.AddListener(SettingsButtonTouched);
        settingsButton.MakeBounceOnClick(true);
        skinnerButtonController.OnButtonTouched += SkinnerBoxButtonTouched;

        var displayMode = HomeViewDisplayMode.AfterTutorial;
        if (!GameData.Instance.HasShownTutorial)
            displayMode = HomeViewDisplayMode.BeforeTutorial;

        ConfigureForDisplayMode(displayMode);

        SetListener(feedbackButtonHome, FeedBackButtonHomeTouched);

    }

    enum HomeViewDisplayMode
    {
        BeforeTutorial,
        AfterTutorial
    }
    public override BaseNavViewController.BaseViewMode GetBaseViewMode()
    {
        return BaseNavViewController.BaseViewMode.NavButtonsAndWaynesawAndLogo;
    }

    void ConfigureForDisplayMode(HomeViewDisplayMode mode)
    {
        coinsButton.gameObject.SetActive(mode == HomeViewDisplayMode.AfterTutorial);
        skinnerBoxButton.gameObject.SetActive(mode == HomeViewDisplayMode.AfterTutorial);
        // The saws, costumes and map buttons belong to the base navigation controller, so this
        // view also sets their visibility.
        var navVc = GameSceneController.Instance.GetBaseNavViewController();
        navVc.sawsButton.gameObject.SetActive(mode == HomeViewDisplayMode.AfterTutorial);
        navVc.costumesButton.gameObject.SetActive(mode == HomeViewDisplayMode.AfterTutorial);

        navVc.mapButton.gameObject.SetActive(mode == HomeViewDisplayMode.AfterTutorial);
        settingsButton.gameObject.SetActive(mode == HomeViewDisplayMode.AfterTutorial);
    }

    void ConfigureForDemo()
    {
        var navVc = GameSceneController.Instance.GetBaseNavViewController();
        coinsButton.gameObject.SetActive(false);
        skinnerBoxButton.gameObject.SetActive(false);
        navVc.sawsButton.gameObject.SetActive(false);
        navVc.costumesButton.gameObject.SetActive(false);
        navVc.mapButton.gameObject.SetActive(false);
        // Among these controls, only the play button is left visible.
        navVc.playButton.gameObject.SetActive(true);
    }
    #region Purchasing

    void CoinsGemsButtonTouched()
    {
        GameSceneController.Instance.PushPurchasePopUp();
    }

    void SettingsButtonTouched()
    {
        GameSceneController.Instance.ShowSettings();
    }

    void SkinnerBoxButtonTouched(bool boxAvailable)
    {
        if(boxAvailable)
            GameSceneController.Instance.ShowSkinnerBox();
        else
        {
            // Only the done button continues; cancelling closes the modal and nothing is reset.
            ModalViewController.ShowAdModal("Watch a video to refresh skinner box?", "Heck No", delegate(bool donePressed, bool cancelPressed)
            {
                if (donePressed)
                {
                    AdManager.ShowFullRewardedAd("adContenxtSkinnerBox", delegate(string context, UnityEngine.Advertisements.ShowResult showResult, bool success,
                        bool notReady)
                    {
                        if (success)
                        {
                            GameData.Instance.ResetSkinnerBox();
                        }
                        // Runs whether or not the ad succeeded or was ready, so the button's
                        // counter resets even when the box itself was not reset.
                        skinnerButtonController.ResetCounter();
                    });
                }
            });
        }
    }
    #endregion

    #region Feedback

    void FeedBackButtonHomeTouched()
    {
        EmailHelper.OpenBetaFeedback();
    }
    #endregion
}
