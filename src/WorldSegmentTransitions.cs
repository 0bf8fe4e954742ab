/*
 * Builds the ordered list of world segment tags for a span of checkpoints. GenerateSegments asks
 * the GameLevel for each checkpoint's WorldSegmentSequence, copies that sequence's fixed list when
 * it has one, and otherwise draws segmentsPerCheckpoint tags from the sequence's weighted picker,
 * rejecting a tag equal to the one just drawn. After each checkpoint's tags it appends the first
 * entry of woodsCheckpointSegments. StartSegmentForLevel separately picks an opening tag from a
 * level id. The category table and checkpoint list are public static mutable collections, so any
 * change to them is seen by every caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldSegmentTransitions {
	/// <summary>
	/// Maps each WorldSegmentCategory to its candidate tags; one tag may sit in several categories,
	/// for example Flatlands is listed under FastStart, Barriers and NoForcedKills. The collection
	/// initializer calls Add per entry, so a repeated category key would throw while the static
	/// fields initialize and leave the whole type unusable. Nothing prevents outside code from
	/// adding, removing or replacing entries at runtime.
	/// </summary>
	public static Dictionary<WorldSegmentCategory,List<WorldSegmentTag.Value>> segmentCategories = new Dictionary<WorldSegmentCategory,List<WorldSegmentTag.Value>>() {
		{WorldSegmentCategory.FastStart,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.Flatlands,WorldSegmentTag.Value.FlatlandsCoins,WorldSegmentTag.Value.FlatlandsForests,WorldSegmentTag.Value.FlatlandsSquirrels,WorldSegmentTag.Value.Wes00Trainer01,WorldSegmentTag.Value.Wes00Trainer02,WorldSegmentTag.Value.Wes00Trainer03,WorldSegmentTag.Value.Wes01,WorldSegmentTag.Value.Wes09,WorldSegmentTag.Value.Wes12,WorldSegmentTag.Value.FlatForcedKills,WorldSegmentTag.Value.FlatForcedKills2}},
		{WorldSegmentCategory.WallsForest1,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.HardRocks,WorldSegmentTag.Value.HardRocks2,WorldSegmentTag.Value.RockField2,WorldSegmentTag.Value.SquirrelsRocks,WorldSegmentTag.Value.RockField,WorldSegmentTag.Value.RockField3}},
		{WorldSegmentCategory.Barriers,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.BlockCenter01,WorldSegmentTag.Value.BlockCenter02,WorldSegmentTag.Value.BlockRight01,WorldSegmentTag.Value.BlockRight02,WorldSegmentTag.Value.BlockLeft01,WorldSegmentTag.Value.BlockLeft02,WorldSegmentTag.Value.FlatForcedKills,WorldSegmentTag.Value.FlatForcedKills2,WorldSegmentTag.Value.CoinFlight,WorldSegmentTag.Value.Flatlands,WorldSegmentTag.Value.FlatlandsCoins,WorldSegmentTag.Value.FlatlandsForests,WorldSegmentTag.Value.FlatlandsSquirrels,WorldSegmentTag.Value.Wes00Trainer01,WorldSegmentTag.Value.Wes00Trainer02,WorldSegmentTag.Value.Wes00Trainer03,WorldSegmentTag.Value.Wes01,WorldSegmentTag.Value.Wes09,WorldSegmentTag.Value.Wes12,WorldSegmentTag.Value.MooseDodge,WorldSegmentTag.Value.PlatformSwitching}},
		{WorldSegmentCategory.NoForcedKills,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.Toxic07,WorldSegmentTag.Value.BlockCenter01,WorldSegmentTag.Value.BlockCenter02,WorldSegmentTag.Value.BlockRight01,WorldSegmentTag.Value.BlockRight02,WorldSegmentTag.Value.BlockLeft01,WorldSegmentTag.Value.BlockLeft02,WorldSegmentTag.Value.BoostRocks,WorldSegmentTag.Value.FlatForcedKills,WorldSegmentTag.Value.FlatForcedKills2,WorldSegmentTag.Value.BoostBasic,WorldSegmentTag.Value.BoostBasic2,WorldSegmentTag.Value.BoostRaisedPath,WorldSegmentTag.Value.BoostRocks,WorldSegmentTag.Value.HellaJump,WorldSegmentTag.Value.MurderPalace,WorldSegmentTag.Value.CoinFlight,WorldSegmentTag.Value.Flatlands,WorldSegmentTag.Value.FlatlandsCoins,WorldSegmentTag.Value.FlatlandsForests,WorldSegmentTag.Value.FlatlandsSquirrels,WorldSegmentTag.Value.Wes00Trainer01,WorldSegmentTag.Value.Wes00Trainer02,WorldSegmentTag.Value.Wes00Trainer03,WorldSegmentTag.Value.Wes01,WorldSegmentTag.Value.Wes09,WorldSegmentTag.Value.Wes12,WorldSegmentTag.Value.MooseDodge,WorldSegmentTag.Value.PlatformSwitching}},
		{WorldSegmentCategory.Normal1,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.Toxic01,WorldSegmentTag.Value.Toxic02,WorldSegmentTag.Value.Toxic03,WorldSegmentTag.Value.Toxic06,WorldSegmentTag.Value.Toxic08,WorldSegmentTag.Value.Toxic10,WorldSegmentTag.Value.FishBasic,WorldSegmentTag.Value.FishSingle2,WorldSegmentTag.Value.BarrelBasic01,WorldSegmentTag.Value.BarrelBasic02,WorldSegmentTag.Value.BasicBitch02,WorldSegmentTag.Value.ForcedKills2,WorldSegmentTag.Value.SquirrelBasic,WorldSegmentTag.Value.BoostHidden,WorldSegmentTag.Value.BoostPlatform,WorldSegmentTag.Value.SecretBoostForest2,WorldSegmentTag.Value.DeerField,WorldSegmentTag.Value.FishMoosePaths,WorldSegmentTag.Value.FishMoosePaths2,WorldSegmentTag.Value.FishRocks2,WorldSegmentTag.Value.FishSingle,WorldSegmentTag.Value.FlatlandAnimalWall,WorldSegmentTag.Value.Flatlands2,WorldSegmentTag.Value.FlatlandsDeer,WorldSegmentTag.Value.Wes02,WorldSegmentTag.Value.Wes05,WorldSegmentTag.Value.Wes06,WorldSegmentTag.Value.GoldRushBasic,WorldSegmentTag.Value.GoldRushBasic2,WorldSegmentTag.Value.GoldRushPlatform,WorldSegmentTag.Value.GoldRushRocks,WorldSegmentTag.Value.HighRoadWall2,WorldSegmentTag.Value.MooseTallPlatform2,WorldSegmentTag.Value.SquirrelHighRoad,WorldSegmentTag.Value.ThreeSteps,WorldSegmentTag.Value.ThreeSteps3,WorldSegmentTag.Value.CoinJump2,WorldSegmentTag.Value.ExciteBike,WorldSegmentTag.Value.ExciteBike2,WorldSegmentTag.Value.FishRamps,WorldSegmentTag.Value.LovelyLumps,WorldSegmentTag.Value.LovelyLumps2,WorldSegmentTag.Value.MiniJumps,WorldSegmentTag.Value.MiniJumps2,WorldSegmentTag.Value.MooseJumps,WorldSegmentTag.Value.MachineGunBasic,WorldSegmentTag.Value.MachineGunBasic2,WorldSegmentTag.Value.MachineGunBasic3,WorldSegmentTag.Value.MachineGunMooseParty2,WorldSegmentTag.Value.MooseBasic,WorldSegmentTag.Value.MooseForest2,WorldSegmentTag.Value.PitBasic,WorldSegmentTag.Value.PitLong,WorldSegmentTag.Value.PitLongSide,WorldSegmentTag.Value.PlatformSwitching2,WorldSegmentTag.Value.RockField,WorldSegmentTag.Value.RockField3,WorldSegmentTag.Value.BlockCenter01,WorldSegmentTag.Value.BlockCenter02,WorldSegmentTag.Value.BlockCenter03,WorldSegmentTag.Value.BlockRight01,WorldSegmentTag.Value.BlockRight02,WorldSegmentTag.Value.BlockRight03,WorldSegmentTag.Value.BlockLeft01,WorldSegmentTag.Value.BlockLeft02,WorldSegmentTag.Value.BlockLeft03,WorldSegmentTag.Value.BlockDouble01,WorldSegmentTag.Value.BlockDouble02,WorldSegmentTag.Value.BlockDouble03}},
		{WorldSegmentCategory.Normal2,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.Toxic04,WorldSegmentTag.Value.Toxic09,WorldSegmentTag.Value.BasicBitch01,WorldSegmentTag.Value.BasicBitch03,WorldSegmentTag.Value.BarrelBasic03,WorldSegmentTag.Value.BarrelBasic04,WorldSegmentTag.Value.ForcedKills,WorldSegmentTag.Value.Symmetry,WorldSegmentTag.Value.Symmetry03,WorldSegmentTag.Value.Symmetry04,WorldSegmentTag.Value.SecretBoostForest,WorldSegmentTag.Value.FishTrees,WorldSegmentTag.Value.Wes07,WorldSegmentTag.Value.GoldRushBasic3,WorldSegmentTag.Value.HighRoadWall,WorldSegmentTag.Value.HighRoadWallFlatter,WorldSegmentTag.Value.LeftRightRoads,WorldSegmentTag.Value.MooseTallPlatform,WorldSegmentTag.Value.MooseThreeSteps,WorldSegmentTag.Value.TallMiddlePath2,WorldSegmentTag.Value.ThreeSteps2,WorldSegmentTag.Value.CoinJump,WorldSegmentTag.Value.FishRamps2,WorldSegmentTag.Value.Humps,WorldSegmentTag.Value.MachineGunMooseParty,WorldSegmentTag.Value.MooseEdges,WorldSegmentTag.Value.MooseForest,WorldSegmentTag.Value.MoosePlatform,WorldSegmentTag.Value.PitCoinGap,WorldSegmentTag.Value.PitLong2,WorldSegmentTag.Value.PitMiddle,WorldSegmentTag.Value.PitMultiples,WorldSegmentTag.Value.PitOwls,WorldSegmentTag.Value.SquiggleFrenzy,WorldSegmentTag.Value.HardRocks,WorldSegmentTag.Value.HardRocks2,WorldSegmentTag.Value.RockField2,WorldSegmentTag.Value.SquirrelsRocks,WorldSegmentTag.Value.BlockDouble01,WorldSegmentTag.Value.BlockDouble02,WorldSegmentTag.Value.BlockDouble03}},
		{WorldSegmentCategory.Normal3,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.Toxic05,WorldSegmentTag.Value.SecretDeer,WorldSegmentTag.Value.Symmetry02,WorldSegmentTag.Value.Symmetry5,WorldSegmentTag.Value.HellaDrop,WorldSegmentTag.Value.FishRocks,WorldSegmentTag.Value.LeftRightRoads2,WorldSegmentTag.Value.TallMiddlePath,WorldSegmentTag.Value.TallMiddlePath3,WorldSegmentTag.Value.Humps2,WorldSegmentTag.Value.MooseWaves,WorldSegmentTag.Value.MooseWaves2,WorldSegmentTag.Value.PitRamp,WorldSegmentTag.Value.SquiggleFrenzy2,WorldSegmentTag.Value.MooseRocks}},
		{WorldSegmentCategory.Runnables1,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.BoostBasic,WorldSegmentTag.Value.BoostBasic2,WorldSegmentTag.Value.BoostRaisedPath,WorldSegmentTag.Value.BoostRocks,WorldSegmentTag.Value.HellaJump,WorldSegmentTag.Value.MurderPalace}},
		{WorldSegmentCategory.Runnables2,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.BoostBasic,WorldSegmentTag.Value.BoostBasic2,WorldSegmentTag.Value.BoostRaisedPath,WorldSegmentTag.Value.BoostRocks,WorldSegmentTag.Value.HellaJump,WorldSegmentTag.Value.MurderPalace,WorldSegmentTag.Value.BoostHidden,WorldSegmentTag.Value.BoostPlatform,WorldSegmentTag.Value.SecretBoostForest2,WorldSegmentTag.Value.SecretBoostForest,WorldSegmentTag.Value.HellaDrop}},
		{WorldSegmentCategory.GoldRush,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.GoldRushBasic,WorldSegmentTag.Value.GoldRushBasic2,WorldSegmentTag.Value.GoldRushPlatform,WorldSegmentTag.Value.GoldRushRocks,WorldSegmentTag.Value.GoldRushBasic3}},
		{WorldSegmentCategory.MachineGun,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.MachineGunBasic,WorldSegmentTag.Value.MachineGunBasic2,WorldSegmentTag.Value.MachineGunBasic3,WorldSegmentTag.Value.MachineGunMooseParty2,WorldSegmentTag.Value.MachineGunMooseParty}},
		{WorldSegmentCategory.People,new List<WorldSegmentTag.Value>(){WorldSegmentTag.Value.People01Hiker,WorldSegmentTag.Value.People02Hiker,WorldSegmentTag.Value.People03Hiker,WorldSegmentTag.Value.People04Hiker,WorldSegmentTag.Value.People05Campers,WorldSegmentTag.Value.People06Campers,WorldSegmentTag.Value.People07Hiker,WorldSegmentTag.Value.People08Hiker}},
	};

	/// <summary>
	/// GenerateSegments reads only index 0, so further entries would not be appended; if this list
	/// were emptied, that read would throw ArgumentOutOfRangeException.
	/// </summary>
	public static List<WorldSegmentTag.Value> woodsCheckpointSegments = new List<WorldSegmentTag.Value>(){
		WorldSegmentTag.Value.WooodsCheckpoint1,
	};

	/// <summary>
	/// Picks the tag a level's run begins with; the id is matched with string equality, which
	/// compares characters rather than references.
	/// </summary>
	public static WorldSegmentTag.Value StartSegmentForLevel(string levelID) {
		if (levelID == GameLevel.WoodsZone1.identifier) {
			// C# allows any int to be cast to an enum, so this yields the raw value -1 rather than
			// StartSegment; callers must test for that number to tell WoodsZone1 apart.
			return (WorldSegmentTag.Value) (-1);
		}

		// Any id not equal to the WoodsZone1 identifier falls through to StartSegment.
		return WorldSegmentTag.Value.StartSegment;
	}

	/// <summary>
	/// Layout of the result: for each checkpoint from startCheckpoint to startCheckpoint +
	/// numCheckpoints - 1, that checkpoint's tags followed by one checkpoint tag. Example: start 2,
	/// count 2, checkpoint 2 fixed as [A, B], checkpoint 3 random with 3 segments gives A, B, W, x,
	/// y, z, W, where W is WooodsCheckpoint1, seven entries. A count of 0 or less returns an empty
	/// list.
	/// </summary>
	public static List<WorldSegmentTag.Value> GenerateSegments(GameLevel level, int startCheckpoint, int numCheckpoints) {
		List<WorldSegmentTag.Value> returnList = new List<WorldSegmentTag.Value>();

		for (int i = 0; i < numCheckpoints; i++) {
			int checkpointNumber = startCheckpoint + i;
			// level must be non-null here or this throws NullReferenceException; the sequence is
			// looked up anew for each absolute checkpoint number.
			WorldSegmentSequence sequence = level.SequenceForCheckpoint(checkpointNumber);
			// A non-null fixed list takes priority even when empty, in which case the checkpoint
			// contributes only its checkpoint tag; AddRange copies the elements now, so later
			// edits to the level's list do not alter this result.
			if (sequence.nonRandomSequence != null) {
				// Sequence pattern is not randomly generated
				returnList.AddRange(sequence.nonRandomSequence);
			} else {
				// Sequence pattern is randomly generated
				int numSegments = sequence.segmentsPerCheckpoint;
				// Reset for every checkpoint, and its Tutorial value is never compared because n
				// == 0 accepts the first draw outright, so a checkpoint's first random tag may
				// equal any earlier tag.
				WorldSegmentTag.Value lastSegment = WorldSegmentTag.Value.Tutorial;
				// A segmentsPerCheckpoint of 0 or below skips drawing, leaving only the checkpoint
				// tag for this checkpoint.
				for (int n = 0; n < numSegments; n++) {
					bool foundValidSegment = false;
					// The loop body always runs before this value is read, so Tutorial never
					// reaches the list from here.
					WorldSegmentTag.Value nextSegment = WorldSegmentTag.Value.Tutorial;

					// Keeps redrawing until foundValidSegment is true, so it depends on
					// GetWeightedRandomSegment eventually returning an accepted tag. A tag equal to the
					// one drawn just before it is drawn again.
					while (!foundValidSegment) {
						nextSegment = sequence.GetWeightedRandomSegment();

						// Only back-to-back repeats are rejected: draws A, A, B yield A then B,
						// the second A being redrawn, while A, B, A is kept as drawn. If the
						// sequence can only yield one tag and numSegments is 2 or more, the draw
						// for n = 1 never ends.
						foundValidSegment = n == 0 || lastSegment != nextSegment;
					}

					// Remembered only for the next comparison within this checkpoint.
					lastSegment = nextSegment;
					returnList.Add(nextSegment);
				}
			}


			// Runs after both branches, so every checkpoint, fixed or random, ends with
			// WooodsCheckpoint1 and the list grows by its segment count plus one.
			returnList.Add(woodsCheckpointSegments[0]);
		}

		// A new list is built on each call, so the caller may modify it without touching the
		// static tables.
		return returnList;
	}

}
