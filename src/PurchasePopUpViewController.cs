/*
 * Shows the shop pop-up for buying coin and gem packs with real money, a one-off unlock-everything
 * purchase, and a rewarded ad. OnStartComplete maps each of the eight pack buttons to its IAP
 * product and its amount label, wires the buttons, then sets up the ad button, prices and unlock
 * button. A purchase shows a "Contacting app store" modal with no buttons, calls the store, and
 * its success or fail callback removes that modal and shows a three-second result message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PurchasePopUpViewController : ViewController 
{
	public Button coinsGemsButton;
	public Button backButton;
	public Button watchAdButton;

	public Button coin1Button;
	public Button coin2Button;
	public Button coin3Button;
	public Button coin4Button;
	public Button gem1Button;
	public Button gem2Button;
	public Button gem3Button;
	public Button gem4Button;

	public Button payToWinButton;
	public Text payToWinText;
	public Image payToWinUnlockedImage;

	public ModalViewController contactingAppStoreModal;

	/// <summary>
	/// Drives both the click handlers and LoadPrices, which loops over these keys.
	/// </summary>
	private Dictionary<Button, IAP> buttonPurchases;
	private Dictionary<Button, string> buttonAmountText;

	public override void OnStartComplete() {
		buttonPurchases = new Dictionary<Button, IAP> {
			{coin1Button, IAP.CoinBox1},
			{coin2Button, IAP.CoinBox2},
			{coin3Button, IAP.CoinBox3},
			{coin4Button, IAP.CoinBox4},
			{gem1Button, IAP.GemsBox1},
			{gem2Button, IAP.GemsBox2},
			{gem3Button, IAP.GemsBox3},
			{gem4Button, IAP.GemsBox4}
		};

		// Amounts are read from GameVariables once here; the gem buttons show the nutBox values.
		buttonAmountText = new Dictionary<Button, string> {
			{coin1Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.coinBox1)},
			{coin2Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.coinBox2)},
			{coin3Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.coinBox3)},
			{coin4Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.coinBox4)},
			{gem1Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.nutBox1)},
			{gem2Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.nutBox2)},
			{gem3Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.nutBox3)},
			{gem4Button, string.Format("{0}", Singleton<GameVariables>.Instance.shopItems.nutBox4)}
		};

		List<Button> purchaseButtons = new List<Button>{
			coin1Button,
			coin2Button,
			coin3Button,
			coin4Button,
			gem1Button,
			gem2Button,
			gem3Button,
			gem4Button,
		};

		foreach (Button button in purchaseButtons)
		{
			// Each pass has its own button variable, so every listener looks up its own product.
			button.onClick.AddListener(() => { PurchaseButtonTouched(buttonPurchases[button]); });
		}

		backButton.onClick.AddListener(BackButtonTouched);
		watchAdButton.onClick.AddListener(WatchAdButtonTouched);
		this.SetListener(payToWinButton, PayToWinButtonTouched);

		ReloadAdButton();
		LoadPrices();
		UpdatePayToWinButton();
	}

	void UpdatePayToWinButton()
	{
		if (GameData.Instance.hasPayedToUnlockEverything)
		{
			payToWinUnlockedImage.gameObject.SetActive(true);
			payToWinText.gameObject.SetActive(false);
			payToWinButton.gameObject.SetActive(false);
		}
		else
		{
			payToWinUnlockedImage.gameObject.SetActive(false);
			payToWinText.gameObject.SetActive(true);
			payToWinButton.gameObject.SetActive(true);
		}
	}

	void LoadPrices()
	{
		// Each price string comes from InAppPurchaser as is, looked up by product identifier.
		foreach (Button button in buttonPurchases.Keys)
		{
			string productPrice = 
					InAppPurchaser.Instance.GetProductPrice(buttonPurchases[button].identifier);

			// Finds the label holder on the button itself or among its children.
			PurchaseItemButton purchaseButton = button.GetComponentInChildren<PurchaseItemButton>();
			
			purchaseButton.costText.text = productPrice;
			purchaseButton.amountText.text = buttonAmountText[button];
		}
	}

	void WatchAdButtonTouched()
	{
		// This context string is the same key ReloadAdButton reads back, so the two must stay
		// equal.
		AdManager.ShowFullRewardedAd("adContenxtWatchForCoins",
			delegate(string context, ShowResult showResult, bool success, bool notReady)
			{
				// Rechecks after any outcome, success or not, so the button follows the newest
				// show record.
				ReloadAdButton();
			}
		);
	}

	void ReloadAdButton()
	{
		bool enableAdButton = false;
		ShownAd adToWatchForCoins = ShownAd.MostRecentlyShownAd("adContenxtWatchForCoins");
		if (adToWatchForCoins != null)
		{
			// More than one hour in all since the last showing turns the button back on.
			if (adToWatchForCoins.TimeSinceShown().TotalHours > 1)	
			{
				enableAdButton = true;
			}
		}
		else
		{
			enableAdButton = true;
		}

		// Turning off the Button component stops clicks but leaves the button drawn.
		watchAdButton.enabled = enableAdButton;
	}

	void PurchaseButtonTouched(IAP purchase)
	{
		ShowContactingAppStoreModal();

		// The store call starts half a second after the modal appears; the pay-to-win path calls
		// the store at once.
		TimingHelper.PerformActionAfterRealTimeDelay(0.5f, () => 
			{
				InAppPurchaser.Instance.BuyProductID(purchase.identifier, 
					() => // Success
					{
						HideContactingAppStoreModal();
						// Credits both the coin and the gem amount of the bought product.
						GameData.Instance.UpdateWallet(purchase.coinAmount, purchase.gemAmount);
						ModalViewController.ShowTempModal("Transaction success!", 3.0f, 
							modalButtonType: ModalViewController.ModalButtonType.Done);

					}, // COMPLETE!

					() => // Fail
					{
						HideContactingAppStoreModal();
						Debug.Log("Purchase failed");
						ModalViewController.ShowTempModal ("Transaction failed. Please check your " +
							"payment and account details and try again.", 
							3.0f, 
							modalButtonType: ModalViewController.ModalButtonType.Done);
					}
				);
			}
		);
	}

	void ShowContactingAppStoreModal()
	{
		// Replaces the field with the new modal and hides its cancel, done and coin icon, leaving
		// the player no button to close it.
		contactingAppStoreModal = ModalViewController.ShowModal("Contacting app store", null);
		contactingAppStoreModal.ShowCancelButton(false);
		contactingAppStoreModal.ShowDoneButton(false);
		contactingAppStoreModal.ShowCoinIcon(false);
	}

	void HideContactingAppStoreModal()
	{
		// The null check makes a second hide do nothing, as the field is cleared after destroying.
		if (contactingAppStoreModal != null)
		{
			Destroy(contactingAppStoreModal.gameObject);
			contactingAppStoreModal = null;
		}
	}

	void PayToWinButtonTouched()
	{
		// Does nothing once everything is unlocked; UpdatePayToWinButton also hides this button
		// then.
		if (!GameData.Instance.hasPayedToUnlockEverything)
		{
			ShowContactingAppStoreModal();

			InAppPurchaser.Instance.BuyProductID(IAP.PayToWin.identifier, 
				() => // Success
				{
					HideContactingAppStoreModal();
					GameData.Instance.UnlockEverything();
					// The pay-to-win video is passed as the success message's callback.
					ModalViewController.ShowTempModal("Transaction success!", 3.0f,
					() => {GameSceneController.Instance.PlayPayToWinVideo();},
					modalButtonType: ModalViewController.ModalButtonType.Done);
					// Swaps the buy button and text for the unlocked image.
					UpdatePayToWinButton();
				},

				() => // Fail
				{
					HideContactingAppStoreModal();
					Debug.Log("Purchase failed");
					ModalViewController.ShowTempModal("Transaction failed. Please " +
						"check your payment and account details and try again.", 
						3.0f,
						modalButtonType: ModalViewController.ModalButtonType.Done);
				}
			);
		}
	}

	void BackButtonTouched()
	{
		GameSceneController.Instance.PopViewController(this);
	}
}
