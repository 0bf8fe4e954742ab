/*
 * Serializable record of the equipped saw blade and costume identifiers; DefaultValue fills both
 * from each type's Default entry.
 */
using System;
using UnityEngine;

[Serializable]
public class EquippedUpgrades {
	public string equippedSawBlade;
	public string equippedCostume;

	static public EquippedUpgrades DefaultValue() {
		return new EquippedUpgrades {
			equippedCostume = CharacterCostume.Default.identifier,
			equippedSawBlade = SawBlade.Default.identifier
		};
	}
}
