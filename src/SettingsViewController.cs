/*
 * Runs the settings screen. On start it attaches handlers to the buttons and toggles, hides the
 * quality button or shows its current level depending on a launch option, and then sets each
 * toggle from the current SoundEffectsManager state. Sound and music toggles update both the
 * running manager and the PersistenceController. Restore purchases shows a "Contacting app store"
 * modal and asks the purchaser to restore; its callback removes that modal and shows a
 * three-second result message above this view. The contactingAppStoreModal field is the state
 * shared between showing and hiding the modal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class SettingsViewController : ViewController
{
    public Button homeButton;
    public ToggleButton musicButton;
    public ToggleButton audioButton;
    public ToggleButton violenceButton;
    public Button feedbackButton;
    public Button creditsButton;
    public Button restorePurchasesButton;
    public Button qualitySettingsButton;
	/// <summary>
	/// Holds the open "Contacting app store" modal and is null when none is shown.
	/// </summary>
	ModalViewController contactingAppStoreModal;

    public override void OnStartComplete()
    {
        homeButton.onClick.AddListener(HomeButtonTouched);

        audioButton.onToggle += OnAudioToggle;
        musicButton.onToggle += OnMusicToggle;

        SetListener(feedbackButton, FeedBackButtonTouched);
		SetListener(qualitySettingsButton, QualitySettingsButtonTouched);

		if (!Singleton<Debugging>.Instance.launchOptions.showQualitySettingsToggle)
		{
			qualitySettingsButton.gameObject.SetActive(false);
		}
		else
		{
			UpdateQualitySettingsText();
		}

		SetListener(creditsButton, CreditsButtonTouched);
        SetListener(restorePurchasesButton, RestorePurchasesButtonTouched);

        // Runs after all listeners are attached, so the toggles start out matching the live sound
        // and music settings.
        ReloadButtons();
    }

    public override BaseNavViewController.BaseViewMode GetBaseViewMode()
    {
        return BaseNavViewController.BaseViewMode.BackgroundOnly;
    }

    void ReloadButtons()
    {
        var onString = "On";
        var offString = "Off";

        audioButton.leftValue = onString;
        audioButton.rightValue = offString;
        var soundEnabled = Singleton<SoundEffectsManager>.Instance.soundEnabled;
        // Selection is made by label text, so leftValue and rightValue must be set first; for
        // example, soundEnabled false selects "Off".
        audioButton.SetSelectedValue(soundEnabled ? onString : offString);

        musicButton.leftValue = onString;
        musicButton.rightValue = offString;
        var musicEnabled = Singleton<SoundEffectsManager>.Instance.musicEnabled;
        musicButton.SetSelectedValue(musicEnabled ? onString : offString);

        violenceButton.leftValue = "Yes";
        violenceButton.rightValue = "Yep";
        // The violence toggle always starts on "Yes", and this class attaches no handler to it.
        violenceButton.SetSelectedValue(violenceButton.leftValue);
    }

    void OnAudioToggle(string selectedValue)
    {
        // Only a case-insensitive match with "On" enables sound; "Off" or null gives false.
        var audioEnabled = string.Equals("On", selectedValue, System.StringComparison.CurrentCultureIgnoreCase);
        Singleton<SoundEffectsManager>.Instance.soundEnabled = audioEnabled;
        PersistenceController.SetSoundEnabled(audioEnabled);
    }

    void OnMusicToggle(string selectedValue)
    {
        var musicEnabled = string.Equals("On", selectedValue, System.StringComparison.CurrentCultureIgnoreCase);
        Singleton<SoundEffectsManager>.Instance.musicEnabled = musicEnabled;
        PersistenceController.SetMusicEnabled(musicEnabled);
    }

    void HomeButtonTouched()
    {
        Singleton<GameSceneController>.Instance.ShowHomeView(true);
    }

    void FeedBackButtonTouched()
    {
        EmailHelper.OpenBetaFeedback();
    }

	void QualitySettingsButtonTouched()
	{
		QualitySettingsManager.ToggleQuality();
		// Refreshes the label so the button shows the level that ToggleQuality just set.
		UpdateQualitySettingsText();
	}

	void ShowContactingAppStoreModal()
	{
		contactingAppStoreModal = ModalViewController.ShowModal("Contacting app store", null);
		// Sets the modal's sorting order one above this view's canvas so it draws on top.
		contactingAppStoreModal.GetComponent<Canvas>().sortingOrder = GetComponent<Canvas>().sortingOrder + 1;
		contactingAppStoreModal.ShowCancelButton(false);
		contactingAppStoreModal.ShowDoneButton(false);
		contactingAppStoreModal.ShowCoinIcon(false);
	}

	void HideContactingAppStoreModal()
	{
		// The null check lets this run when no modal is open, and clearing the field afterwards
		// stops the same modal from being destroyed twice.
		if (contactingAppStoreModal != null)
		{
			Destroy (contactingAppStoreModal.gameObject);
			contactingAppStoreModal = null;
		}
	}

    void RestorePurchasesButtonTouched()
    {
		ShowContactingAppStoreModal();
		// Read before the asynchronous call, so every result message uses the same layer as the
		// modal, one above this view.
		var modalSortOrder = GetComponent<Canvas>().sortingOrder + 1;
		Singleton<InAppPurchaser>.Instance.RestorePurchases(delegate(List<PurchaseEventArgs> purchaseEventArgs) {
			HideContactingAppStoreModal();
			// An empty result list is reported as "Restore failed".
			if (purchaseEventArgs.Count > 0)
			{
				// Only the first restored purchase is checked; any later entries are ignored.
				var payToWinProduct = purchaseEventArgs[0].purchasedProduct;
				var payedToWin = payToWinProduct.definition.storeSpecificId == IAP.PayToWin.identifier;
				if (payedToWin)
				{
					GameData.Instance.UnlockEverything();
					ModalViewController.ShowTempModal("Restore success!", 3f, null, modalSortOrder);
				}
				else
				{
					ModalViewController.ShowTempModal("Nothing to restore", 3f, null, modalSortOrder);
				}
			}
			else 
			{
				ModalViewController.ShowTempModal("Restore failed", 3f, null, modalSortOrder);
			}
		});
    }

	void UpdateQualitySettingsText()
	{
		var currentQuality = QualitySettingsManager.DisplayNameQuality(QualitySettingsManager.GetQuality());
		// The "{0}" format only turns the quality's display name into the button text.
		qualitySettingsButton.GetComponentInChildren<Text>().text = string.Format ("{0}", currentQuality);
	}

	void CreditsButtonTouched()
	{
		var creditsVC = ViewControllerManager.GetVC<CreditsViewController>();
		Singleton<GameSceneController>.Instance.PushViewController(creditsVC, true);
	}
}
