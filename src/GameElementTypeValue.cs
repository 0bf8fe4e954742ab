/*
 * Flags enum of eight element categories, explicitly numbered 0 through 7.
 */
using UnityEngine;

[System.Flags]
public enum GameElementTypeValue {
	Enemy = 0,
	Pickup = 1,
	Decoration = 2,
	SideEnvironment = 3,
	Pit = 4,
	PowerUp = 5,
	Checkpoint = 6,
	Other = 7
}
