/*
 * Flags enum of decoration kinds numbered consecutively from None = 0 to BarrelEmpty = 52. Every
 * value is written out explicitly, so inserting or reordering members leaves the existing numbers
 * unchanged; a new kind needs its own explicit number.
 */
using System;
using UnityEngine;

[Flags]
public enum DecorationTypeValue {
	None = 0,
	Trees = 1,
	GrassMedium = 2,
	GrassSprigA = 3,
	GrassSprigB = 4,
	GrassSprigC = 5,
	Fern = 6,
	Bonfire = 7,
	Tent = 8,
	MushroomA = 9,
	MushroomB = 10,
	MushroomC = 11,
	MushroomD = 12,
	MushroomE = 13,
	TreeTrunk = 14,
	TreeTrunkB = 15,
	SideTreeA = 16,
	SideTreeB = 17,
	SideTreeC = 18,
	FlowerBerriesA = 19,
	FlowerBerriesB = 20,
	FlowerDandelionsA = 21,
	FlowerDandelionsB = 22,
	FlowerPink = 23,
	FlowerPurple = 24,
	FlowerWhiteA = 25,
	FlowerWhiteB = 26,
	FernA = 27,
	FernB = 28,
	FernC = 29,
	RockFlatGroundA = 30,
	RockFlatGroundB = 31,
	RockFlatGroundC = 32,
	RockFlatGroundD = 33,
	BushA1 = 34,
	BushA2 = 35,
	BushA3 = 36,
	BushB1 = 37,
	BushB2 = 38,
	BushB3 = 39,
	BushC1 = 40,
	BushC2 = 41,
	BushC3 = 42,
	BushD2 = 43,
	BushD3 = 44,
	BushE1 = 45,
	BushE2 = 46,
	BushE3 = 47,
	Butterfly = 48,
	VineA = 49,
	VineB = 50,
	VineC = 51,
	BarrelEmpty = 52
}
