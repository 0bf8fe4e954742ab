using System.Collections.Generic;

/// <summary>
/// The equipped saw and costume (from GameData's EquippedUpgrades) and the pre-game powers of the
/// current run.
/// </summary>
public static class LoadOutManager
{
    /// <summary>
    /// Powers read by LoadPurchasedPowers.
    /// </summary>
    private static List<string> loadedPowers = new List<string>();

    public static SawBlade SelectedBlade()
    {
        return SawBlade.ValueWithID(GameData.Instance.equippedUpgrades.equippedSawBlade);
    }

    public static CharacterCostume SelectedCostume()
    {
        return CharacterCostume.ValueWithID(GameData.Instance.equippedUpgrades.equippedCostume);
    }

    /// <summary>
    /// Reads the powers bought before the run. GameController calls this before
    /// GameData.MarkConsumablePurchasedItems consumes those purchases.
    /// </summary>
    public static void LoadPurchasedPowers()
    {
        loadedPowers = new List<string>();

        foreach (SpecialPower power in SpecialPower.AllPowers)
        {
            if (GameData.Instance.HasUnconsumedPurchase(power.identifier))
            {
                loadedPowers.Add(power.identifier);
            }
        }
    }

    /// <summary>
    /// True while an unconsumed purchase of the power exists, and for the run that loaded it.
    /// </summary>
    public static bool IsPowerSelected(SpecialPower power)
    {
        if (loadedPowers.Contains(power.identifier))
        {
            return true;
        }
        return GameData.Instance.HasUnconsumedPurchase(power.identifier);
    }
}
