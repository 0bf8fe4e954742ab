/*
 * Holds references to the large environment prefabs placed along either side of the track, grouped
 * by forest area: beach ends, cave and cliff pieces, two river lengths, and siding pieces of
 * fence, ground, rock face and trees. It adds no logic to PrefabGroup; public GameObject fields of
 * a serializable class are saved by Unity and can be set in the Inspector.
 */
using UnityEngine;

/// <summary>
/// The attribute applies to the class even with the doc comment between them.
/// </summary>
[System.SerializableAttribute]
/** 
 * Larger environmental prefabs that are meant to be spaced out along the ground on either side of the track.
 */
public class SideEnvironmentPrefabs : PrefabGroup
{
	//----------Forest Beach----------
	public GameObject forestBeachEnd;
	public GameObject forestBeachStart;
	//----------Forest Cave----------
	public GameObject forestCaveCliffCrossPathSegment;
	public GameObject forestCaveCliffEnd;
	public GameObject forestCaveStart;
	public GameObject forestCaveEntrance;
	public GameObject forestCaveEntranceFromBigRockFace;
	public GameObject forestCaveExit;
	public GameObject forestCaveLightShaftSegment;
	public GameObject forestCaveNormalSegment;
	public GameObject forestClearingEmpty;
	public GameObject forestCliffFaceFull;
	public GameObject forestCliffFaceSingleSide;
	public GameObject forestFlatGround;
	public GameObject forestRidgeDecline;
	public GameObject forestRidgeFlat;
	public GameObject forestRidgeIncline;
	//----------Forest River----------
	public GameObject forestRiverFourUnitLength;
	public GameObject forestRiverTwoUnitLength;
	//----------Forest Siding----------
	public GameObject forestSidingFenceEndPost;
	public GameObject forestSidingFenceVariantA;
	public GameObject forestSidingFenceVariantB;
	public GameObject forestSidingFenceVariantC;
	public GameObject forestSidingFenceVariantD;
	/// <summary>
	/// Ground pieces come in clifftop, flat, hilltop and valley shapes, plus pieces going from one
	/// shape to another.
	/// </summary>
	public GameObject forestSidingGroundClifftop;
	public GameObject forestSidingGroundCliffTopToFlat;
	public GameObject forestSidingGroundFlat;
	public GameObject forestSidingGroundFlatToHilltop;
	public GameObject forestSidingGroundFlatToValley;
	public GameObject forestSidingGroundHilltop;
	public GameObject forestSidingGroundHillTopToFlat;
	public GameObject forestSidingGroundValley;
	public GameObject forestSidingGroundValleyToFlat;
	public GameObject forestSidingLowTreeLine;
	public GameObject forestSidingRockFaceBigRockFaceTransition;
	public GameObject forestSidingRockFaceBigRockFaceVariantA;
	public GameObject forestSidingRockFaceBigRockFaceVariantB;
	public GameObject forestSidingRockFaceBigRockFaceVariantC;
	public GameObject forestSidingRockFaceBigRockFaceVariantD;
	public GameObject forestSidingRockFaceEndCap;
	public GameObject forestSidingRockFaceStandardVariant;
	public GameObject forestSidingRockFaceStandardVariantA;
	public GameObject forestSidingRockFaceStandardVariantC;
	public GameObject forestSidingRockFaceStandardVariantD;
	public GameObject forestSidingRockFaceStandardVariantE;
	public GameObject forestSidingRockFaceStandardVariantF;
	public GameObject forestSidingRockFaceWaterfall;
	public GameObject forestSidingTrees90DegreeEndCap;
	public GameObject forestSidingTreesStandardVariantA;
	public GameObject forestSidingTreesStandardVariantB;
	public GameObject forestSidingTreesStandardVariantC;
	public GameObject forestSidingTreesStandardVariantD;
	public GameObject forestSidingTreesStandardVariantE;
	public GameObject forestSidingTreesStandardVariantF;
	public GameObject forestSidingTreesTransitionToCloseTrees;
	public GameObject forestSidingTreesTransitionToHillTop;
	public GameObject forestSidingTreesTransitionToValley;
}
