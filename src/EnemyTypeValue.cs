/*
 * Flags enum of enemy kinds with explicit values from None = 0 through HumanToxicSuit = 15, one
 * number per kind.
 */
using System;
using UnityEngine;

[Flags]
public enum EnemyTypeValue {
	None = 0,
	Owl = 1,
	Squirrel = 2,
	Deer = 3,
	Fish = 4,
	Moose = 5,
    Bunny = 6,
    RockBarrier = 7,
    Tree = 8,
    ExplosiveBarrel = 9,
    HumanHikerMale = 10,
    HumanHikerFemale = 11,
    HumanLumberJack = 12,
    HumanScoutmaster = 13,
    HumanScout = 14,
    HumanToxicSuit = 15
}
