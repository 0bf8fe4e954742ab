using System;

/// <summary>
/// The player's saved currency. Gems are the "nuts" of the shop and the UI.
/// </summary>
[Serializable]
public class GameCurrencyWallet
{
    public int coins;
    public int gems;
}
