/*
 * Maps costume and saw-blade identifier strings to the materials assigned in the inspector fields
 * below. CostumeMaterial and SawMaterial each build a new dictionary on every call, keyed by the
 * identifiers of CharacterCostume and SawBlade, and pass it to Lookup. A null result can mean
 * either an unknown identifier or a known one whose field is unassigned.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's looks: one body material per costume and one material per saw blade. An
/// unassigned material leaves that part as it is.
/// </summary>
[System.Serializable]
public class WaynesawMaterials {
    [Header("Costumes")]
    public Material defaultCostume;
    public Material pirateCostume;
    public Material cyborgCostume;
    public Material frankensteinCostume;
    public Material nudeCostume;
    public Material sadClownCostume;
    public Material stegoSawRusCostume;

    [Header("Saw Blades")]
    public Material defaultSaw;
    public Material woodChipperSaw;
    public Material doubleBladeSaw;
    public Material swordSaw;
    public Material tronSaw;
    public Material jackHammerSaw;
    public Material electricSaw;
    public Material goldSaw;

    /// <summary>
    /// Null for an unknown identifier.
    /// </summary>
    public Material CostumeMaterial(string costumeIdentifier) {
        // The collection initializer calls Add for each pair, so two costumes that share an
        // identifier string would throw ArgumentException instead of overwriting each other.
        return Lookup(costumeIdentifier, new Dictionary<string, Material> {
            {CharacterCostume.Default.identifier, defaultCostume},
            {CharacterCostume.Pirate.identifier, pirateCostume},
            {CharacterCostume.Cyborg.identifier, cyborgCostume},
            {CharacterCostume.Frankenstein.identifier, frankensteinCostume},
            {CharacterCostume.Nude.identifier, nudeCostume},
            {CharacterCostume.SadClown.identifier, sadClownCostume},
            {CharacterCostume.StegoSawRus.identifier, stegoSawRusCostume}
        });
    }

    /// <summary>
    /// Null for an unknown identifier.
    /// </summary>
    public Material SawMaterial(string sawIdentifier) {
        // Lists eight blades, and any identifier that is not listed here returns null.
        return Lookup(sawIdentifier, new Dictionary<string, Material> {
            {SawBlade.Default.identifier, defaultSaw},
            {SawBlade.WoodChipper.identifier, woodChipperSaw},
            {SawBlade.DoubleBlade.identifier, doubleBladeSaw},
            {SawBlade.Sword.identifier, swordSaw},
            {SawBlade.Tron.identifier, tronSaw},
            {SawBlade.JackHammer.identifier, jackHammerSaw},
            {SawBlade.Electric.identifier, electricSaw},
            {SawBlade.GoldSaw.identifier, goldSaw}
        });
    }

    static Material Lookup(string identifier, Dictionary<string, Material> materials) {
        Material material;
        // TryGetValue sets material to null when the key is missing, which produces the null
        // result. A null identifier throws ArgumentNullException instead.
        materials.TryGetValue(identifier, out material);
        return material;
    }
}
