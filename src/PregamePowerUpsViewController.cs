/*
 * Runs the pre-game screen where the player picks special powers to buy with coins before a run.
 * OnStartComplete builds a tag-to-button map and a button-to-item map, wires the buttons, and
 * draws the screen once. Each power tap toggles that item in the selected list, then ReloadData
 * restyles every button and the total from that list. Nothing is charged until Play, which buys
 * the whole selection and then starts the game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class PregamePowerUpsViewController : ViewController
{
	public Sprite buttonBackgroundSelected;
	public Sprite buttonBackgroundUnselected;
	public Color selectedColor = Color.white;
	public Color unselectedColor = new Color( 1.0f, 1.0f, 1.0f, 0.8f );
	public Color cantAffordColor = new Color( 1.0f, 1.0f, 1.0f, 0.5f );

	public Button homeButton;
	public Button coinsGemsButton;
	public Button playButton;

	public Text totalCostText;

	public Button bubbleButton;
	public Button coinBoostButton;
	public Button scoreBoostButton;
	public Button nuclearDeathButton;

	/// <summary>
	/// Keyed by item tag so ReloadData can find the button for each SpecialPower identifier; an
	/// identifier missing here makes the indexer throw.
	/// </summary>
	private Dictionary<string, Button> specialPowerButtons;
	/// <summary>
	/// Reverse of the map above, so a click handler needs only the button it was attached to.
	/// </summary>
	private Dictionary<Button, GameCurrencyPurchasableItem> specialPowers;
	/// <summary>
	/// Picked but not yet paid for; the sum of their costCoins is subtracted from the wallet to get
	/// the coins still free.
	/// </summary>
	private List<GameCurrencyPurchasableItem> selectedSpecialPowers = new List<GameCurrencyPurchasableItem>();

	public override BaseNavViewController.BaseViewMode GetBaseViewMode()
	{
		return BaseNavViewController.BaseViewMode.BackgroundOnly;
	}

	public override void OnStartComplete()
	{
		GameData.Instance.MarkConsumablePurchasedItems();

		specialPowerButtons = new Dictionary<string, Button>
		{{GameCurrencyPurchasableItem.BubbleShield.tag, bubbleButton},
			{GameCurrencyPurchasableItem.CoinBoost.tag, coinBoostButton},
			{GameCurrencyPurchasableItem.ScoreBoost.tag, scoreBoostButton},
			{GameCurrencyPurchasableItem.Nuke.tag, nuclearDeathButton},
		};

		specialPowers = new Dictionary<Button, GameCurrencyPurchasableItem>();
		foreach (string powerKey in specialPowerButtons.Keys)
		{
			specialPowers[specialPowerButtons[powerKey]] =
					GameCurrencyPurchasableItem.ItemForTag(powerKey);
		}

		foreach (Button button in specialPowerButtons.Values)
		{
			// Each foreach pass has its own button variable in C# 5 and later, so every listener
			// passes its own button.
			button.onClick.AddListener(() => { SpecialPowerButtonTouched(button); });
		}

		coinsGemsButton.onClick.AddListener(CoinsGemButtonTouched);
		playButton.onClick.AddListener(PlayButtonTouched);
		homeButton.onClick.AddListener(HomeButtonTouched);

		bubbleButton.MakeBounceOnClick();
		coinBoostButton.MakeBounceOnClick();
		scoreBoostButton.MakeBounceOnClick();
		nuclearDeathButton.MakeBounceOnClick();

		ReloadData();
	}

	private int selectedCost()
	{
		int cost = 0;
		foreach (GameCurrencyPurchasableItem item in selectedSpecialPowers)
		{
			cost += item.costCoins;
		}
		return cost;
	}

	private void ReloadData()
	{
		int coins = GameData.Instance.GetWallet().coins;
		// Coins still free after current picks: 100 coins with 60 picked leaves 40.
		int balance = coins - selectedCost();
		foreach (SpecialPower power in SpecialPower.AllPowers)
		{
			Button button = specialPowerButtons[power.identifier];
			GameCurrencyPurchasableItem item = GameCurrencyPurchasableItem.ItemForTag(power.identifier);			
			// GetComponentsInChildren lists the button's own Image first, so index 1 is the first
			// Image beneath it, tinted here as the label.
			Image textImage = button.GetComponentsInChildren<Image>()[1];

			if (selectedSpecialPowers.Contains(item))
			{
				button.GetComponent<Image>().sprite = buttonBackgroundSelected;
				// A reload before it was selected may have greyed this button out.
				button.GetComponent<Image>().color = Color.white;
				textImage.color = selectedColor;
			}
			else 
			{
				button.GetComponent<Image>().sprite = buttonBackgroundUnselected;
				button.GetComponent<Image>().color = Color.white;
				textImage.color = unselectedColor;

				// With 40 coins left, a 50-coin power is greyed out and a 30-coin one is not.
				bool canAfford = balance >= item.costCoins;
				if (!canAfford)
				{
					button.GetComponent<Image>().color = cantAffordColor;
					textImage.color = cantAffordColor;
				}
			}
		}

		totalCostText.text = string.Format("Total: {0}", selectedCost());
	}

	void SpecialPowerButtonTouched(Button button)
	{
		GameCurrencyPurchasableItem item = specialPowers[button];
		if (selectedSpecialPowers.Contains(item))
		{
			selectedSpecialPowers.Remove(item);
		}
		else 
		{
			int balance = GameData.Instance.GetWallet().coins - selectedCost();
			// An unaffordable pick is ignored; the last reload already showed that button greyed.
			if (item.costCoins <= balance)
			{
				selectedSpecialPowers.Add(item);
			}
		}

		ReloadData();
	}

	void PlayButtonTouched()
	{
		// Charges for every pick at once, then starts the run.
		GameData.Instance.PurchaseItems(selectedSpecialPowers);
		GameSceneController.Instance.StartPlaying();
	}

	void HomeButtonTouched()
	{
		GameSceneController.Instance.ShowHomeView();
	}

	void CoinsGemButtonTouched()
	{
		GameSceneController.Instance.PushPurchasePopUp();
	}
}
