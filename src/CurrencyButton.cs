using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// UI Button to display coins and gems in the game.
/// </summary>
public class CurrencyButton : MonoBehaviour
{
	/// <summary>
	/// Button for currency UI display.
	/// </summary>
	public Button button;
	/// <summary>
	/// Text for coin UI display.
	/// </summary>
	public Text coinsText;
	/// <summary>
	/// Text for gem UI display.
	/// </summary>
	public Text gemsText;
	/// <summary>
	/// Internal storage of current coin value.
	/// </summary>
	/// <remarks>
	/// This is used to configure the count-up display of the currency.
	/// </remarks>
	int coinsVal;
	/// <summary>
	/// Internal storage of current gem value.
	/// </summary>
	/// <remarks>
	/// This is used to configure the count-up display of the currency.
	/// </remarks>
	int gemsVal;

	/// <summary>
	/// Enbale / disable automatic updating from GameData (does not allow for counting animation, use
	/// <c>ReloadCurrency</c> to aniamte new wallet data).
	/// </summary>
	public bool autoUpdate = true;

	// Use this for initialization
	void Awake ()
	{
		// Shows the wallet at once on creation; the event subscription only starts in OnEnable.
		ReloadCurrency ();
	}

	public void SetCurrency(int coins, int gems, bool animated = false) {
		// A count still running would later write its older end value over this one.
		StopAllCoroutines ();
		if (!animated) {
			coinsText.text = FormatCount(coins);
			gemsText.text = FormatCount(gems);
		} else {
			// Counts from the last values set here, so the first animated call counts up from
			// zero.
			int startCoin = coinsVal;
			int startGem = gemsVal;

			StartCoroutine (CountAnimation (startCoin, coins, coinsText));
			StartCoroutine (CountAnimation (startGem, gems, gemsText));
		}

		// Stored right away, before animations finish, so the next call starts from the target
		// value.
		coinsVal = coins;
		gemsVal = gems;
	}

	public void SetWallet(GameCurrencyWallet wallet, bool animated = false) {
		SetCurrency (wallet.coins, wallet.gems, animated);
	}

	IEnumerator CountAnimation(int startValue, int endValue, Text text, float duration = 0.5f) {

		bool finished = false;
		int val = startValue;
		float startTime = Time.unscaledTime;
		while (!finished) {
			float elapsed = Time.unscaledTime - startTime;
			// Progress can go past 1 on the last frame; Mathf.Lerp clamps it, and the final line
			// writes the exact end value anyway.
			float progress = (elapsed / duration);
			finished = elapsed >= duration;

			// Truncates toward zero, so a count from 0 to 100 shows 49 at progress 0.495.
			val = (int)Mathf.Lerp (startValue, endValue, progress);

			text.text = CurrencyButton.FormatCount(val);
			yield return null;
		}

		text.text = FormatCount (endValue);

	}

	public static string FormatCount(int count) {
		// The n0 format adds group separators for the current culture and no decimals, for example
		// 1234567 as "1,234,567" in English cultures.
		return string.Format ("{0:n0}", count);
	}


	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
	{
		GameData.OnWalletValueChanged += OnWalletValueChanged;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable ()
	{
		GameData.OnWalletValueChanged -= OnWalletValueChanged;
	}

	/// <summary>
	/// Raises wallet value changed event.
	/// </summary>
	/// <param name="wallet">Wallet.</param>
	void OnWalletValueChanged (GameCurrencyWallet wallet)
	{
		// Wallet events always update without animation; turn autoUpdate off and call
		// ReloadCurrency(true) to animate instead.
		if (autoUpdate) {
			ReloadCurrency ();
		}
	}

	public void ReloadCurrency (bool animated=false)
	{
		GameCurrencyWallet wallet = GameData.Instance.GetWallet ();
		SetWallet (wallet, animated);
	}
}
