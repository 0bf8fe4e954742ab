/*
 * Flags enum with GoldRush as 0 and MachineGun as 1.
 */
using System;
using UnityEngine;

[Flags]
public enum PowerUpTypeValue {
	GoldRush,
	MachineGun
}
