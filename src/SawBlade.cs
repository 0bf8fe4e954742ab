/*
 * Defines the fixed set of saw blades as static instances, with a description per identifier. A
 * blade's rank is its index in the non-gold list, from 0 for Default up to 6 for Electric, and
 * Next, FinalSaw and GetSawWithRank all work from that list. Unlock state comes from the
 * purchasable item sharing the blade's identifier and from GameData. The non-gold list and the
 * identifier lookup are built lazily on first use and then reused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SawBlade : EntityWithID<SawBlade> {
    public static SawBlade Default = new SawBlade("Classic Chainsaw", "default");
    public static SawBlade WoodChipper = new SawBlade("Wood Chipper", "woodChipper");
    public static SawBlade DoubleBlade = new SawBlade("Double Blade", "doubleBlade");
    public static SawBlade Sword = new SawBlade("The Decapitator", "Sword");
    public static SawBlade Tron = new SawBlade("Cyber Saw 2000", "Tron");
    public static SawBlade JackHammer = new SawBlade("Jack Hammer", "JackHammer");
    public static SawBlade Electric = new SawBlade("Electric Blade", "Electric");
    public static SawBlade GoldSaw = new SawBlade("Gold Saw", "Gold");

    /// <summary>
    /// Static initializers run in textual order, so the blade instances above must be declared
    /// before this dictionary and allValues, or their identifiers would be read from null.
    /// </summary>
    private static Dictionary<string, string> sawDescriptions = new Dictionary<string, string> {
        { Default.identifier, "Your basic, all-purpose deadly chainsaw!"},
        { WoodChipper.identifier, "Screw it, here's a freakin' wood chipper, have fun!"},
        { DoubleBlade.identifier, "What's better than a sawblade? TWO SAWBLADES."},
        { Sword.identifier, "Have at thee! Get medieval on their butts!"},
        { Tron.identifier, "A saw from the year 3000... today!"},
        { JackHammer.identifier, "Best choice for 5:00am sawing outside your window!"},
        { Electric.identifier, "Better for the environ- ment! Well, in a way."},
        { GoldSaw.identifier, "The best things in life are free. Except this."},
    };

    /// <summary>
    /// Order here sets the ranks; moving an entry changes every saw's rank and what Next returns.
    /// </summary>
    public static List<SawBlade> allValues = new List<SawBlade>() {
        Default, 
        WoodChipper, 
        DoubleBlade, 
        Sword,
        Tron,
        JackHammer,
        Electric,
        GoldSaw,
    };

    private static List<SawBlade> _allNonGoldSaws;
    private static Dictionary<string, SawBlade> allValuesDictionary;

    public SawBlade(string name, string identifier) : base(name, identifier) { }

    /// <summary>
    /// Only Default and GoldSaw unlock without the one before; any other identifier, unknown ones
    /// included, returns true.
    /// </summary>
    public static bool SawRequiresPreviousToUnlock(string identifier) {
        List<string> bladesNotRequiringPrevious = new List<string>(){
            Default.identifier,
            GoldSaw.identifier
        };

        return !bladesNotRequiringPrevious.Contains(identifier);
    }

    /// <summary>
    /// The same cached list is returned on every call, so changing it changes the ranks.
    /// </summary>
    public static List<SawBlade> GetAllNonGoldSaws() {
        if (_allNonGoldSaws == null) {
            _allNonGoldSaws = new List<SawBlade>(allValues);
            _allNonGoldSaws.Remove(GoldSaw);
        }
        return _allNonGoldSaws;
    }

    public static string DescriptionForSaw(string sawIdentifier) {
        string description;
        // An unknown identifier leaves description null and gives "No description"; a null
        // identifier makes TryGetValue throw.
        sawDescriptions.TryGetValue(sawIdentifier, out description);

        if (description != null) {
            return description;
        } else {
            return "No description";
        }
    }

    public bool HasUnlocked() {
        GameCurrencyPurchasableItem purchasableItem = GameCurrencyPurchasableItem.ItemForTag(this.identifier);

        //If we can't find a matching purchasableItem, the saw is free by default.
        if (purchasableItem == null) { return true; }

        bool hasUnlocked = GameData.Instance.HasPurchasedItem(purchasableItem);
        return hasUnlocked;
    }

    public static SawBlade FinalSaw() {
        return GetAllNonGoldSaws()[GetAllNonGoldSaws().Count - 1];
    }

    public static bool HasUnlockedFinalRankSaw() {
        return FinalSaw().HasUnlocked();
    }

    /// <summary>
    /// Unlike HasUnlocked, a saw with no purchasable item does not count here, so with nothing
    /// bought the result is 0, which is also Default's rank.
    /// </summary>
    public static int HighestRankSaw() {
        int rank = 0;

        foreach(SawBlade saw in GetAllNonGoldSaws()) {
            GameCurrencyPurchasableItem purchasableItem = GameCurrencyPurchasableItem.ItemForTag(saw.identifier);
            bool hasUnlocked = purchasableItem != null && GameData.Instance.HasPurchasedItem(purchasableItem);
            if (hasUnlocked) {
                int value = saw.Rank();
                if (value > rank) {
                    rank = value;
                }
            }
        }

        return rank;
    }

    /// <summary>
    /// Looks among the non-gold saws, whose index is the rank. Returns null for ranks outside 0 to 6.
    /// </summary>
    public static SawBlade GetSawWithRank(int rank) {
        SawBlade returnable = null;
        foreach (SawBlade saw in GetAllNonGoldSaws()) {
            if (saw.Rank() == rank) {
                returnable = saw;
            }
        }

        return returnable;
    }

    public int Rank() {
        // A saw missing from the non-gold list, such as GoldSaw, gets rank 0, the same as Default.
        int rank = 0;
        for (int i = 0; i < GetAllNonGoldSaws().Count; ++i) {
            SawBlade existing = GetAllNonGoldSaws()[i];
            if (existing.identifier == this.identifier) {
                rank = i;
            }
        }

        return rank;
    }

    public static SawBlade Next(SawBlade blade) {
        // GoldSaw matches nothing and keeps index 0, so Next(GoldSaw) gives WoodChipper; Electric,
        // the last, wraps to Default.
        int indexOfBlade = 0;
        for (int i = 0; i < GetAllNonGoldSaws().Count; ++i) {
            bool identifierMatches = GetAllNonGoldSaws()[i].identifier == blade.identifier;
            if (identifierMatches) {
                indexOfBlade = i;
            }
        }

        //Cycle
        indexOfBlade += 1;
        if (indexOfBlade >= GetAllNonGoldSaws().Count) {
            indexOfBlade = 0;
        }

        return GetAllNonGoldSaws()[indexOfBlade];
    }

    public static SawBlade ValueWithID(string identifier) {
        if (allValuesDictionary == null) {
            allValuesDictionary = new Dictionary<string, SawBlade>();
            foreach(SawBlade sawBlade in allValues) {
                allValuesDictionary[sawBlade.identifier] = sawBlade;
            }
        }

        // An identifier not among allValues throws KeyNotFoundException.
        return allValuesDictionary[identifier];
    }

}
