/*
 * Holds the cost, title and amount labels and currency of one shop button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseItemButton : MonoBehaviour
{
	[System.FlagsAttribute]
	public enum PurchaseItemCurrency
	{
		Coin,
		Nut
	}

	public Text costText;
	public Text titleText;
	public Text amountText;
	public PurchaseItemCurrency currency;
}
