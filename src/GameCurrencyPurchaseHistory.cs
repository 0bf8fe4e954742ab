/*
 * Serializable log of shop purchases, each with its tag, purchase date and whether it has been
 * consumed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameCurrencyPurchase {
	public string tag;
	public PersistedDateTime dateOfPurchase;
	public bool hasConsumed;
}

[Serializable]
public class GameCurrencyPurchaseHistory {
	public List<GameCurrencyPurchase> purchases = new List<GameCurrencyPurchase>();
}
