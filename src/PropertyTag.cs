/*
 * Defines the serializable enum tag types that prefabs and level segments are labelled with. Each
 * class closes SerializableEnum over one value enum, which gives NestedTag a concrete field type
 * for each level of its tag chain. NestedTag starts at GameElementType and walks to a child field
 * through NestedTag.ChildProperty, so the structure of that chain lives there and not here. The
 * two world-segment tags declare their value enums inline. RandomizedType also groups rock and
 * tree values into variant lists that can be looked up by randomized kind.
 */
using System.Collections.Generic;

// Auto-Generated Type Tags: WorldSegmentEnvironmentTag, WorldSegmentTag, CheckpointType, OtherGameObjectType, GameElementType, PitType, TreeType, RockType, RandomizedType, EnemyType, PickupType, DecorationType, SideEnvironmentType, PowerUpType

    [System.Serializable]
public class WorldSegmentEnvironmentTag: SerializableEnum<WorldSegmentEnvironmentTag.Value> {
    /// <summary>
    /// Each environment piece maps to its own explicit consecutive integer. Empty=0 is the value of
    /// a new or unset field, because C# enum fields default to 0.
    /// </summary>
    [System.Flags]
    public enum Value { Empty=0, Floor=1, SideRiverFloorWall=2, EnvTutorial=3, FlatFenceNarrowSide=4, FlatFenceNarrow01=5, FlatFenceNarrow02=6, FlatNarrow01=7, FlatMediumSide=8, FlatMedium01=9, FlatMedium02=10, FlatMedium03=11, FlatMedium04=12, FlatMedium05=13, FlatMedium06=14, FlatMedium07=15, FlatMedium08=16, FlatWide01=17, FlatWallWideSide=18, FlatWallSkinnySide=19, FlatWall01=20, FlatWall02=21, FlatWall03=22, FlatWall04=23, FlatWall05=24, FlatWall06=25, FlatWall07=26, FlatWall08=27, FlatWall09=28, FlatWall10Skinny=29, FlatWall11Skinny=30, FlatWall12=31, FlatWall13=32, FlatWall14Skinny=33, FlatWall15Skinny=34, FlatWall16Skinny=35, FlatWall17Skinny=36, FlatWall18=37, FlatWall19=38, FlatWall20=39, FlatWall21=40, FlatWall22=41, FlatWall23=42, FlatWall24=43, ClearingSide=44, Clearing01=45, Clearing02=46, GrassRidgeWide01=47, LumpyWide01=48, LumpyWide02=49, LumpyWide03=50, LumpyWide04=51, LumpyWide05=52, LumpyWide06=53, LumpyWide07=54, LumpyWide08=55, RidgeNarrow01=56, RidgeMediumFlowers=57, RidgeMedium01=58, RidgeMedium02=59, RidgeMedium03=60, RidgeMedium04=61, RidgeMedium05=62, RidgeMedium06=63, RidgeMedium07=64, RidgeMedium08=65, RidgeMedium09=66, RidgeMedium10=67, ValleyNarrow01=68, ValleyMediumSide=69, ValleyMedium01=70, ValleyMedium02=71, ValleyMedium03=72, LogsLake01=73, FlatBeach01=74, SideRiver01=75, SideRiver02=76, SideRiver03=77, SideRiver04=78, SideRiver05=79, SideRiver06=80, SideRiver07=81, SideRiver08=82, SideRiver09=83, SideRiver10=84, LowTree01=85, LowTree02=86, LowTree03=87, LowTree04=88, Cave01=89, Cave02=90, Cave03=91, Cave04=92, Cave05=93, Cave06=94, Cave07=95 }
}
[System.Serializable]
public class WorldSegmentTag: SerializableEnum<WorldSegmentTag.Value> {
    /// <summary>
    /// Segment values run consecutively from None=0, so a field that was never set reads as None.
    /// </summary>
    [System.Flags]
    public enum Value { None=0, Toxic01=1, Toxic02=2, Toxic03=3, Toxic04=4, Toxic05=5, Toxic06=6, Toxic07=7, Toxic08=8, Toxic09=9, Toxic10=10, BlockCenter01=11, BlockCenter02=12, BlockCenter03=13, BlockRight01=14, BlockRight02=15, BlockRight03=16, BlockLeft01=17, BlockLeft02=18, BlockLeft03=19, BlockDouble01=20, BlockDouble02=21, BlockDouble03=22, People01Hiker=23, People02Hiker=24, People03Hiker=25, People04Hiker=26, People05Campers=27, People06Campers=28, People07Hiker=29, People08Hiker=30, BasicBitch01=31, BasicBitch02=32, BasicBitch03=33, BarrelBasic01=34, BarrelBasic02=35, BarrelBasic03=36, BarrelBasic04=37, BoostBasic=38, BoostBasic2=39, BoostHidden=40, BoostPlatform=41, BoostRaisedPath=42, BoostRocks=43, CoinFlight=44, CoinJump=45, CoinJump2=46, DeerField=47, ExciteBike=48, ExciteBike2=49, FishBasic=50, FishExample=51, FishMoosePaths=52, FishMoosePaths2=53, FishRamps=54, FishRamps2=55, FishRocks=56, FishRocks2=57, FishSingle=58, FishSingle2=59, FishTrees=60, FlatForcedKills=61, FlatForcedKills2=62, FlatlandAnimalWall=63, Flatlands=64, Flatlands2=65, FlatlandsCoins=66, FlatlandsDeer=67, FlatlandsForests=68, FlatlandsSquirrels=69, ForcedKills=70, ForcedKills2=71, GoldRushBasic=72, GoldRushBasic2=73, GoldRushBasic3=74, GoldRushPlatform=75, GoldRushRocks=76, HardRocks=77, HardRocks2=78, HellaDrop=79, HellaJump=80, HighRoadWall=81, HighRoadWall2=82, HighRoadWallFlatter=83, HumanExample=84, Humps=85, Humps2=86, LeftRightRoads=87, LeftRightRoads2=88, LovelyLumps=89, LovelyLumps2=90, MachineGunBasic=91, MachineGunBasic2=92, MachineGunBasic3=93, MachineGunMooseParty=94, MachineGunMooseParty2=95, MiddlePathForced=96, MiniJumps=97, MiniJumps2=98, MooseBasic=99, MooseDodge=100, MooseEdges=101, MooseForest=102, MooseForest2=103, MooseJumps=104, MoosePlatform=105, MooseRocks=106, MooseTallPlatform=107, MooseTallPlatform2=108, MooseThreeSteps=109, MooseWaves=110, MooseWaves2=111, MurderPalace=112, PitBasic=113, PitCoinGap=114, PitExample=115, PitLong=116, PitLong2=117, PitLongSide=118, PitMiddle=119, PitMultiples=120, PitOwls=121, PitRamp=122, PlatformSwitching=123, PlatformSwitching2=124, PowerupExample=125, RaisedSegmentExample=126, RandomizedExample=127, RightRoad1=128, RightRoad2=129, RockField=130, RockField2=131, RockField3=132, SecretBoostForest=133, SecretBoostForest2=134, SecretDeer=135, SpeedBoosterExample=136, SplitLanes=137, SquiggleFrenzy=138, SquiggleFrenzy2=139, SquirrelBasic=140, SquirrelExample=141, SquirrelHighRoad=142, SquirrelsRocks=143, StampedeTest=144, StartSegment=145, Symmetry=146, Symmetry02=147, Symmetry03=148, Symmetry04=149, Symmetry5=150, TallMiddlePath=151, TallMiddlePath2=152, TallMiddlePath3=153, ThreeSteps=154, ThreeSteps2=155, ThreeSteps3=156, Tutorial=157, Wes00Trainer01=158, Wes00Trainer02=159, Wes00Trainer03=160, Wes01=161, Wes02=162, Wes03=163, Wes04=164, Wes05=165, Wes06=166, Wes07=167, Wes08=168, Wes09=169, Wes10=170, Wes11=171, Wes12=172, Wes13=173, Wes14=174, Wes15=175, Wes16=176, Wes18=177, WooodsCheckpoint1=178 }
}
/// <summary>
/// Reached from NestedTag when the root value is GameElementTypeValue.Checkpoint. ChildProperty
/// gives it no children, so it ends the chain.
/// </summary>
[System.Serializable]
public class CheckpointType : SerializableEnum<CheckpointTypeValue> {}
/// <summary>
/// Reached when the root value is GameElementTypeValue.Other. It is a leaf of the NestedTag chain.
/// </summary>
[System.Serializable]
public class OtherGameObjectType : SerializableEnum<OtherGameObjectTypeValue> {}
/// <summary>
/// Root of the NestedTag chain: NestedTag.GameElementChildren maps its value to the next field to
/// read. For example, Enemy leads to "enemyType" and Pickup leads to "pickUpType".
/// </summary>
[System.Serializable]
public class GameElementType : SerializableEnum<GameElementTypeValue> {}
/// <summary>
/// Reached when the root value is GameElementTypeValue.Pit. It is a leaf.
/// </summary>
[System.Serializable]
public class PitType : SerializableEnum<PitTypeValue> {}
/// <summary>
/// Reached through EnemyTypeValue.Tree. Its WoodsTreeVariant members also form the WoodsTree
/// randomized group below.
/// </summary>
[System.Serializable]
public class TreeType : SerializableEnum<TreeTypeValue> {}
/// <summary>
/// Reached through EnemyTypeValue.RockBarrier. Its members make up the three rock variant lists in
/// RandomizedType.
/// </summary>
[System.Serializable]
public class RockType : SerializableEnum<RockTypeValue> {}
/// <summary>
/// Not a field of NestedTag. Its value chooses which variant list VariantsForRandomizedType
/// returns.
/// </summary>
[System.Serializable]
public class RandomizedType : SerializableEnum<RandomizedTypeValue> {

//  Handle nested randomized children

// Can be multiple variants depending on sizes/degree of randomPlacement
public static List<System.Enum> WoodsRockWidth1Variants = new List<System.Enum>() { RockTypeValue.WoodsRockWidth1VariantA, RockTypeValue.WoodsRockWidth1VariantB, RockTypeValue.WoodsRockWidth1VariantC, RockTypeValue.WoodsRockWidth1VariantD, RockTypeValue.WoodsRockWidth1VariantE};
/// <summary>
/// Shares VariantE with WoodsRockWidth1Variants, so that variant can come from either list.
/// </summary>
public static List<System.Enum> WoodsRockWidth1ShortVariants = new List<System.Enum>() { RockTypeValue.WoodsRockWidth1VariantE, RockTypeValue.WoodsRockWidth1VariantF, RockTypeValue.WoodsRockWidth1VariantG};
/// <summary>
/// Four width-2 rock variants, A to D.
/// </summary>
public static List<System.Enum> WoodsRockWidth2Variants = new List<System.Enum>() { RockTypeValue.WoodsRockWidth2VariantA, RockTypeValue.WoodsRockWidth2VariantB, RockTypeValue.WoodsRockWidth2VariantC, RockTypeValue.WoodsRockWidth2VariantD};
/// <summary>
/// Six tree variants, A to F. The element type is System.Enum so that rock lists and tree lists can
/// share one dictionary value type.
/// </summary>
public static List<System.Enum> WoodsTreeVariants = new List<System.Enum>() { TreeTypeValue.WoodsTreeVariantA, TreeTypeValue.WoodsTreeVariantB, TreeTypeValue.WoodsTreeVariantC, TreeTypeValue.WoodsTreeVariantD, TreeTypeValue.WoodsTreeVariantE, TreeTypeValue.WoodsTreeVariantF};

/// <summary>
/// Returns the static list object itself, not a copy, so any change a caller makes to it is seen by
/// every later caller.
/// </summary>
public static List<System.Enum> VariantsForRandomizedType(RandomizedTypeValue type) {
    // Builds a new four-entry dictionary on each call and reads it with the indexer. Any
    // RandomizedTypeValue other than WoodsRockWidth1, WoodsRockWidth1Short, WoodsRockWidth2 or
    // WoodsTree throws KeyNotFoundException.
    return new Dictionary<RandomizedTypeValue, List<System.Enum>>() {
        {    RandomizedTypeValue.WoodsRockWidth1, WoodsRockWidth1Variants}, {RandomizedTypeValue.WoodsRockWidth1Short, WoodsRockWidth1ShortVariants}, {RandomizedTypeValue.WoodsRockWidth2, WoodsRockWidth2Variants }, {RandomizedTypeValue.WoodsTree, WoodsTreeVariants }
    }[type];
    
}

}
/// <summary>
/// The only second-level type that has children: NestedTag.EnemyTypeChildren sends RockBarrier to
/// "rockType" and Tree to "treeType". Every other enemy value ends the chain.
/// </summary>
[System.Serializable]
public class EnemyType : SerializableEnum<EnemyTypeValue> {}
/// <summary>
/// Reached when the root value is GameElementTypeValue.Pickup. It is a leaf.
/// </summary>
[System.Serializable]
public class PickupType : SerializableEnum<PickupTypeValue> {}
/// <summary>
/// Reached when the root value is GameElementTypeValue.Decoration. It is a leaf.
/// </summary>
[System.Serializable]
public class DecorationType : SerializableEnum<DecorationTypeValue> {}
/// <summary>
/// Reached when the root value is GameElementTypeValue.SideEnvironment. It is a leaf.
/// </summary>
[System.Serializable]
public class SideEnvironmentType : SerializableEnum<SideEnvironmentTypeValue> {}
/// <summary>
/// Reached when the root value is GameElementTypeValue.PowerUp. It is a leaf.
/// </summary>
[System.Serializable]
public class PowerUpType : SerializableEnum<PowerUpTypeValue> {}
