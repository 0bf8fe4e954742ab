/*
 * Defines the fixed set of player costumes, each with a display name and the identifier that is
 * saved. ValueWithID maps a saved identifier back to its shared instance through a dictionary
 * built from allValues on the first lookup.
 */
using System.Collections.Generic;

public class CharacterCostume : EntityWithID<CharacterCostume> {
    /// <summary>
    /// The identifiers are saved (purchases, equipped costume), so they must not change. These
    /// must stay above allValues, which reads them.
    /// </summary>
    public static CharacterCostume Default = new CharacterCostume("Classic", "default");
    public static CharacterCostume Pirate = new CharacterCostume("Pirate", "pirate");
    public static CharacterCostume Cyborg = new CharacterCostume("Cyborg", "cyborg");
    public static CharacterCostume Frankenstein = new CharacterCostume("Frankenstein", "frankenstein");
    public static CharacterCostume Nude = new CharacterCostume("Nude", "nude");
    public static CharacterCostume SadClown = new CharacterCostume("Sad Clown", "sadClown");
    public static CharacterCostume StegoSawRus = new CharacterCostume("StegoSawRus", "stegoSawRus");

    /// <summary>
    /// A costume left out of this list cannot be found by ValueWithID.
    /// </summary>
    public static List<CharacterCostume> allValues = new List<CharacterCostume>() {
        Default,
        Pirate,
        Cyborg,
        Frankenstein,
        Nude,
        SadClown,
        StegoSawRus,
    };

    private static Dictionary<string, CharacterCostume> allValuesDictionary;

    public CharacterCostume(string name, string identifier) : base(name, identifier) { }

    public static CharacterCostume ValueWithID(string identifier) {
        // The dictionary is built only once, so entries added to allValues after the first call
        // are not found. If two costumes share an identifier, the later one wins.
        if (allValuesDictionary == null) {
            allValuesDictionary = new Dictionary<string, CharacterCostume>();
            foreach (CharacterCostume costume in allValues) {
                allValuesDictionary[costume.identifier] = costume;
            }
        }

        // An unknown identifier throws KeyNotFoundException rather than returning null.
        return allValuesDictionary[identifier];
    }
}
