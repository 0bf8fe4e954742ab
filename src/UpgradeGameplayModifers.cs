using UnityEngine;

/// <summary>
/// Saw charge/drain timing and super saw points for each saw blade, set in the scene
/// (GameVariables.upgradeModifiers). The values are used as divisors, so none may be 0.
/// </summary>
[System.Serializable]
public class UpgradeGameplayModifers
{
    public GameplaySawModifiers defaultSaw;
    public GameplaySawModifiers woodChipper;
    public GameplaySawModifiers doubleBlade;
    public GameplaySawModifiers sword;
    public GameplaySawModifiers tron;
    public GameplaySawModifiers jackHammer;
    public GameplaySawModifiers electric;
    public GameplaySawModifiers goldSaw;

    /// <summary>
    /// Once the final-rank saw is unlocked (usingLastBlade) every ranked saw plays with that saw's
    /// modifiers; the gold saw keeps its own. An unknown identifier gets the default saw's.
    /// </summary>
    public static GameplaySawModifiers GetModifierForSaw(string sawID, bool usingLastBlade)
    {
        UpgradeGameplayModifers modifiers = Singleton<GameVariables>.Instance.upgradeModifiers;

        if (usingLastBlade && sawID != SawBlade.GoldSaw.identifier)
        {
            sawID = SawBlade.FinalSaw().identifier;
        }

        if (sawID == SawBlade.WoodChipper.identifier) return modifiers.woodChipper;
        if (sawID == SawBlade.DoubleBlade.identifier) return modifiers.doubleBlade;
        if (sawID == SawBlade.Sword.identifier) return modifiers.sword;
        if (sawID == SawBlade.Tron.identifier) return modifiers.tron;
        if (sawID == SawBlade.JackHammer.identifier) return modifiers.jackHammer;
        if (sawID == SawBlade.Electric.identifier) return modifiers.electric;
        if (sawID == SawBlade.GoldSaw.identifier) return modifiers.goldSaw;
        return modifiers.defaultSaw;
    }
}
