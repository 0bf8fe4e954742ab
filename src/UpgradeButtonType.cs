/*
 * Tells whether an upgrade button is for saws or costumes.
 */
using UnityEngine;

[System.Serializable]
public enum UpgradeButtonType
{
	Saw,
	Costume
}
