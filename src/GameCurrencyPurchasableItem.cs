/*
 * Defines a fixed catalogue of shop items priced in coins or gems, each keyed by a tag taken from
 * a costume, saw blade or special power identifier. The static instances are gathered into
 * AllItems, and ItemForTag looks a tag up through a dictionary built from that list on first use
 * and cached afterwards. Costumes here cost only coins and saw blades only gems, and the special
 * powers are the items flagged consumable.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class GameCurrencyPurchasableItem 
{
    public string tag;
    /// <summary>
    /// Set only through the constructor's optional parameter, which defaults to false; only the
    /// four special powers pass true.
    /// </summary>
    public bool isConsumable;
    public int costCoins;
    public int costGems;

    /// <summary>
    /// Static fields initialise in textual order, so these instances must stay above AllItems or
    /// the list would hold nulls.
    /// </summary>
    public static GameCurrencyPurchasableItem PirateCostume = new GameCurrencyPurchasableItem(CharacterCostume.Pirate.identifier, 100, 0);
    public static GameCurrencyPurchasableItem Cyborg = new GameCurrencyPurchasableItem(CharacterCostume.Cyborg.identifier, 500, 0);
    public static GameCurrencyPurchasableItem Frankenstein = new GameCurrencyPurchasableItem(CharacterCostume.Frankenstein.identifier, 5000, 0);
    public static GameCurrencyPurchasableItem Nude = new GameCurrencyPurchasableItem(CharacterCostume.Nude.identifier, 25000, 0);
    public static GameCurrencyPurchasableItem SadClown = new GameCurrencyPurchasableItem(CharacterCostume.SadClown.identifier, 50000, 0);
    public static GameCurrencyPurchasableItem StegosawRus = new GameCurrencyPurchasableItem(CharacterCostume.StegoSawRus.identifier, 100000, 0);

    public static GameCurrencyPurchasableItem WoodChipperSaw = new GameCurrencyPurchasableItem(SawBlade.WoodChipper.identifier, 0, 1);
    public static GameCurrencyPurchasableItem DoubleBlade = new GameCurrencyPurchasableItem(SawBlade.DoubleBlade.identifier, 0, 5);
    public static GameCurrencyPurchasableItem Sword = new GameCurrencyPurchasableItem(SawBlade.Sword.identifier, 0, 20);
    public static GameCurrencyPurchasableItem Tron = new GameCurrencyPurchasableItem(SawBlade.Tron.identifier, 0, 50);
    public static GameCurrencyPurchasableItem JackHammer = new GameCurrencyPurchasableItem(SawBlade.JackHammer.identifier, 0, 100);
    public static GameCurrencyPurchasableItem Electric = new GameCurrencyPurchasableItem(SawBlade.Electric.identifier, 0, 150);
    public static GameCurrencyPurchasableItem GoldSaw = new GameCurrencyPurchasableItem(SawBlade.GoldSaw.identifier, 0, 500);

    public static GameCurrencyPurchasableItem BubbleShield = new GameCurrencyPurchasableItem(SpecialPower.BubbleShield.identifier, 200, 0, true);
    public static GameCurrencyPurchasableItem Nuke = new GameCurrencyPurchasableItem(SpecialPower.Nuke.identifier, 200, 0, true);
    public static GameCurrencyPurchasableItem CoinBoost = new GameCurrencyPurchasableItem(SpecialPower.CoinBoost.identifier, 100, 0, true);
    public static GameCurrencyPurchasableItem ScoreBoost = new GameCurrencyPurchasableItem(SpecialPower.ScoreBoost.identifier, 100, 0, true);

    /// <summary>
    /// Order here also decides which item wins if two share a tag: the dictionary keeps the later
    /// one.
    /// </summary>
    public static List<GameCurrencyPurchasableItem> AllItems = new List<GameCurrencyPurchasableItem> {
        PirateCostume,
        Cyborg,
        Frankenstein,
        Nude,
        SadClown,
        StegosawRus,

        WoodChipperSaw,
        DoubleBlade,
        Sword,
        Tron,
        JackHammer,
        Electric,
        GoldSaw,

        BubbleShield,
        Nuke,
        CoinBoost,
        ScoreBoost
    };

    /// <summary>
    /// Null until the first ItemForTag call; after that it is never rebuilt, so items added to
    /// AllItems later are not found.
    /// </summary>
    private static Dictionary<string, GameCurrencyPurchasableItem> itemDict;

    public GameCurrencyPurchasableItem(string tag, int costCoins, int costGems, bool consumable = false) 
    {
        this.tag = tag;
        this.costCoins = costCoins;
        this.costGems = costGems;
        this.isConsumable = consumable;
    }

    public static GameCurrencyPurchasableItem ItemForTag(string tag) 
    {
        if (itemDict == null) 
        {
            itemDict = new Dictionary<string, GameCurrencyPurchasableItem>();

            foreach (var item in AllItems) 
            {
                itemDict[item.tag] = item;
            }
        }

        GameCurrencyPurchasableItem foundItem;
        // A missing tag leaves foundItem null, so callers get null rather than an exception; a
        // null tag makes TryGetValue throw.
        itemDict.TryGetValue(tag, out foundItem);
        return foundItem;
    }

}
