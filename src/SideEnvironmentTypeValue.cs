/*
 * Names each piece of side scenery for the forest environment, such as flat ground, ridges, beach
 * edges, caves, clearings, cliffs, rivers, fences, ground sidings, rock faces and tree lines, each
 * with its own fixed integer.
 */
using UnityEngine;
using System;

[Flags]
public enum SideEnvironmentTypeValue
{
	/// <summary>
	/// Zero is the value an unassigned field of this type holds, so None stands for no piece
	/// chosen.
	/// </summary>
	None = 0,

	/// <summary>
	/// Values then run one by one from 1 to 57 with no gaps.
	/// </summary>
	ForestFlatGround = 1, 				//this is the flat ground for the woods type
	ForestRidgeIncline = 2,
	ForestRidgeDecline = 3,
	ForestRidgeFlat = 4,
	/// <summary>
	/// Beach start and end take 5 and 6, and the cave pieces take 7 through 14.
	/// </summary>
	ForestBeachStart = 5,
	ForestBeachEnd = 6,
	ForestCaveCliffEnd = 7,
	ForestCaveCliffStart = 8,
	ForestCaveCrossPathSegment = 9,
	ForestCaveEntrance = 10,
	ForestCaveEntranceFromBigRock = 11,
	ForestCaveExit = 12,
	ForestCaveLightShaftSegment = 13,
	ForestCaveNormalSegment = 14,
	ForestClearingEmpty = 15,
	ForestCliffFaceFull = 16,
	ForestCliffFaceSingleSide = 17,
	/// <summary>
	/// The two river pieces differ only in length, four units or two.
	/// </summary>
	ForestRiverFourUnitLength = 18,
	ForestRiverTwoUnitLength = 19,
	/// <summary>
	/// Fence sidings take 20 to 24, an end post followed by variants A through D.
	/// </summary>
	ForestSidingFenceEndPost = 20,
	ForestSidingFenceVariantA = 21,
	ForestSidingFenceVariantB = 22,
	ForestSidingFenceVariantC = 23,
	ForestSidingFenceVariantD = 24,
	/// <summary>
	/// Ground sidings take 25 to 33 and cover cliff tops, flats, hilltops, valleys and the
	/// transitions between them.
	/// </summary>
	ForestSidingGroundCliffTopToFlat = 25,
	ForestSidingGroundCliffTop = 26,
	ForestSidingGroundFlat = 27,
	ForestSidingGroundFlatToHilltop = 28,
	ForestSidingGroundFlatToValley = 29,
	ForestSidingGroundHilltop = 30,
	ForestSidingGroundHilltopToFlat = 31,
	ForestSidingGroundValley = 32,
	ForestSidingGroundValleyToFlat = 33,
	ForestSidingLowTreeLine = 34,
	/// <summary>
	/// Rock face sidings take 35 to 47, including big-rock variants, an end cap, standard variants
	/// A through F and a waterfall.
	/// </summary>
	ForestSidingRockFaceBigRockFaceVariantA = 35,
	ForestSidingRockFaceBigRockFaceVariantB = 36,
	ForestSidingRockFaceBigRockFaceVariantC = 37,
	ForestSidingRockFaceBigRockFaceVariantD = 38,
	ForestSidingRockFaceBigRockFaceTransition = 39,
	ForestSidingRockFaceEndCap = 40,
	ForestSidingRockFaceStandardA = 41,
	ForestSidingRockFaceStandardB = 42,
	ForestSidingRockFaceStandardC = 43,
	ForestSidingRockFaceStandardD = 44,
	ForestSidingRockFaceStandardE = 45,
	ForestSidingRockFaceStandardF = 46,
	ForestSidingRockFaceWaterFall = 47,
	/// <summary>
	/// Tree sidings take 48 to 57, ending with three transition pieces.
	/// </summary>
	ForestSidingTrees90DegreeEndcap = 48,
	ForestSidingTreesStandardVariantA = 49,
	ForestSidingTreesStandardVariantB = 50,
	ForestSidingTreesStandardVariantC = 51,
	ForestSidingTreesStandardVariantD = 52,
	ForestSidingTreesStandardVariantE = 53,
	ForestSidingTreesStandardVariantF = 54,
	ForestSidingTreesTransitionToCloseTrees = 55,
	ForestSidingTreesTransitionToHilltop = 56,
	ForestSidingTreesTransitionToValley = 57,
}
