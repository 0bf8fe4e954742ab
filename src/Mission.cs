/*
 * Defines the fixed catalogue of missions as static instances. Each instance holds a display text,
 * a counting type, an action, an optional object, a target count, a gem cost to skip and a coin
 * reward. Each instance builds its string identifier from its type, action, count and object when
 * it is constructed. AllMissions lazily gathers the 84 listed instances into one cached list
 * ordered by tier, and GetMissionWithID lazily builds an identifier-to-mission dictionary from
 * that list. Static field initializers run top to bottom, so the string constants must stay above
 * the mission instances that read them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission : EntityWithID<Mission>
{
    /// <summary>
    /// AllMissions fills this on its first call and returns the same instance afterwards. Any
    /// change a caller makes to the returned list is seen by every later caller, and by the
    /// dictionary if that has not been built yet.
    /// </summary>
    private static List<Mission> _allMissions;
    /// <summary>
    /// Identifier-to-mission cache that GetMissionWithID builds once from AllMissions. It stays
    /// null until the first lookup.
    /// </summary>
    private static Dictionary<string, Mission> _missionDict;
    
    /// <summary>
    /// Values for the type field; the UI controller's SetMission compares against TypeAdditive.
    /// These, like the strings below, are ordinary static fields rather than constants, so they
    /// receive their values in declaration order. They must be declared before the mission
    /// instances that pass them to the constructor, or those instances would capture null.
    /// </summary>
    public static string TypeSinglePlaythrough = "SinglePlaythrough";
    public static string TypeAdditive = "Additive";

    /// <summary>
    /// Values for the action field; the chosen one becomes the second underscore-separated part of
    /// each identifier.
    /// </summary>
    public static string MissionActionKill = "Kill";
    public static string MissionActionDie = "Die";
    public static string MissionActionCrossCheckpoint = "CrossCheckpoint";
    public static string MissionActionBubbleBurst = "BubbleBurst";
    public static string MissionActionSuperSaw = "SuperSaw";
    public static string MissionActionBoostPad = "BoostPad";
    public static string MissionActionGoNuclear = "GoNuclear";
    public static string MissionActionCollect = "Collect";

    /// <summary>
    /// Object value used by the Collect missions. Kill missions pass the enemy type name from
    /// EnumHelper.GetName instead, and missions that count events without an object pass null.
    /// </summary>
    public static string MissionObjectCoins = "Coins";
    public static string MissionObjectGems = "Gems";
    
    /// <summary>
    /// Constructor arguments are, in order: display text, type, action, object, target count, gem
    /// cost to skip and coin reward. Each family has six tiers whose target count rises with the
    /// tier. Here the object is the name EnumHelper.GetName returns for the tree enemy type, so the
    /// identifier is SinglePlaythrough_Kill_5_ followed by that name.
    /// </summary>
    public static Mission KillTreeSinglePlaythrough1 = new Mission("Saw 5 trees in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Tree), 5, 1, 100);
    public static Mission KillTreeSinglePlaythrough2 = new Mission("Saw 10 trees in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Tree), 10, 1, 150);
    public static Mission KillTreeSinglePlaythrough3 = new Mission("Saw 25 trees in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Tree), 25, 1, 200);
    public static Mission KillTreeSinglePlaythrough4 = new Mission("Saw 30 trees in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Tree), 30, 1, 300);
    public static Mission KillTreeSinglePlaythrough5 = new Mission("Saw 50 trees in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Tree), 50, 2, 300);
    public static Mission KillTreeSinglePlaythrough6 = new Mission("Saw 100 trees in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Tree), 100, 5, 500);
    
    /// <summary>
    /// Coins collected within one run. CoinSinglePlaythrough1 gets the identifier
    /// SinglePlaythrough_Collect_10_Coins, and an ID passed to GetMissionWithID must match such a
    /// string exactly.
    /// </summary>
    public static Mission CoinSinglePlaythrough1 = new Mission("Grab 10 coins in one run!", TypeSinglePlaythrough, MissionActionCollect, MissionObjectCoins, 10, 1, 100);
    public static Mission CoinSinglePlaythrough2 = new Mission("Grab 20 coins in one run!", TypeSinglePlaythrough, MissionActionCollect, MissionObjectCoins, 20, 1, 150);
    public static Mission CoinSinglePlaythrough3 = new Mission("Grab 30 coins in one run!", TypeSinglePlaythrough, MissionActionCollect, MissionObjectCoins, 30, 1, 200);
    public static Mission CoinSinglePlaythrough4 = new Mission("Grab 50 coins in one run!", TypeSinglePlaythrough, MissionActionCollect, MissionObjectCoins, 50, 1, 250);
    public static Mission CoinSinglePlaythrough5 = new Mission("Grab 75 coins in one run!", TypeSinglePlaythrough, MissionActionCollect, MissionObjectCoins, 75, 2, 300);
    public static Mission CoinSinglePlaythrough6 = new Mission("Grab 200 coins in one run!", TypeSinglePlaythrough, MissionActionCollect, MissionObjectCoins, 200, 5, 500);
    
    /// <summary>
    /// Same action and object as the squirrel additive family below, but with
    /// TypeSinglePlaythrough. The first identifier part keeps them apart where targets coincide, as
    /// 10 and 25 do here and in KillSquirrelAdditive1 and 2.
    /// </summary>
    public static Mission KillSquirrelSinglePlaythrough1 = new Mission("Plow 2 squirrels in 1 run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 2, 1, 100);
    public static Mission KillSquirrelSinglePlaythrough2 = new Mission("Plow 3 squirrels in 1 run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 3, 1, 150);
    public static Mission KillSquirrelSinglePlaythrough3 = new Mission("Plow 4 squirrels in 1 run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 4, 1, 200);
    public static Mission KillSquirrelSinglePlaythrough4 = new Mission("Plow 5 squirrels in 1 run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 5, 1, 250);
    public static Mission KillSquirrelSinglePlaythrough5 = new Mission("Plow 10 squirrels in 1 run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 10, 1, 300);
    public static Mission KillSquirrelSinglePlaythrough6 = new Mission("Plow 25 squirrels in 1 run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 25, 5, 500);

    /// <summary>
    /// Additive missions describe a running total in their text, and the UI controller fills its
    /// completion bar only for this type.
    /// </summary>
    public static Mission KillSquirrelAdditive1 = new Mission("Blast 10 squirrels total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 10, 1, 100);
    public static Mission KillSquirrelAdditive2 = new Mission("Blast 25 squirrels total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 25, 1, 150);
    public static Mission KillSquirrelAdditive3 = new Mission("Blast 50 squirrels total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 50, 1, 200);
    public static Mission KillSquirrelAdditive4 = new Mission("Blast 75 squirrels total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 75, 1, 250);
    public static Mission KillSquirrelAdditive5 = new Mission("Blast 100 squirrels total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 100, 2, 300);
    public static Mission KillSquirrelAdditive6 = new Mission("Blast 150 squirrels total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Squirrel), 150, 5, 500);
    
    /// <summary>
    /// Owl kills within one run. The gem cost to skip steps from 1 to 2 at tier five and to 5 at
    /// tier six, as it does in most families.
    /// </summary>
    public static Mission KillOwlSinglePlaythrough1 = new Mission("Nail 2 owls in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 2, 1, 100);
    public static Mission KillOwlSinglePlaythrough2 = new Mission("Nail 3 owls in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 3, 1, 150);
    public static Mission KillOwlSinglePlaythrough3 = new Mission("Nail 4 owls in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 4, 1, 200);
    public static Mission KillOwlSinglePlaythrough4 = new Mission("Nail 5 owls in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 5, 1, 250);
    public static Mission KillOwlSinglePlaythrough5 = new Mission("Nail 10 owls in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 10, 2, 300);
    public static Mission KillOwlSinglePlaythrough6 = new Mission("Nail 25 owls in one run!", TypeSinglePlaythrough, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 25, 5, 500);
    
    /// <summary>
    /// KillOwlAdditive3, for example, gets Additive_Kill_30_ followed by the owl type name as its
    /// identifier.
    /// </summary>
    public static Mission KillOwlAdditive1 = new Mission("Smash 10 owls total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 10, 1, 100);
    public static Mission KillOwlAdditive2 = new Mission("Smash 20 owls total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 20, 1, 150);
    public static Mission KillOwlAdditive3 = new Mission("Smash 30 owls total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 30, 1, 200);
    public static Mission KillOwlAdditive4 = new Mission("Smash 50 owls total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 50, 1, 250);
    public static Mission KillOwlAdditive5 = new Mission("Smash 75 owls total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 75, 2, 300);
    public static Mission KillOwlAdditive6 = new Mission("Smash 100 owls total!", TypeAdditive, MissionActionKill, EnumHelper.GetName(EnemyTypeValue.Owl), 100, 5, 500);
    
    /// <summary>
    /// A null object means loadIdentifier appends nothing, so GoNuclearAdditive1 becomes
    /// Additive_GoNuclear_1. Rewards here reach 800 at tier four and stay at 800 for tiers five and
    /// six.
    /// </summary>
    public static Mission GoNuclearAdditive1 = new Mission("Go nuclear 1 time!", TypeAdditive, MissionActionGoNuclear, null, 1, 1, 200);
    public static Mission GoNuclearAdditive2 = new Mission("Use nuke 2 times total!", TypeAdditive, MissionActionGoNuclear, null, 2, 1, 300);
    public static Mission GoNuclearAdditive3 = new Mission("Use nuke 5 times total!", TypeAdditive, MissionActionGoNuclear, null, 5, 1, 500);
    public static Mission GoNuclearAdditive4 = new Mission("Use nuke 10 times total!", TypeAdditive, MissionActionGoNuclear, null, 10, 1, 800);
    public static Mission GoNuclearAdditive5 = new Mission("Use nuke 20 times total!", TypeAdditive, MissionActionGoNuclear, null, 20, 1, 800);
    public static Mission GoNuclearAdditive6 = new Mission("Use nuke 25 times total!", TypeAdditive, MissionActionGoNuclear, null, 25, 5, 800);
    
    /// <summary>
    /// Boost pad hits within one run, with a null object. BoostPadSinglePlaythrough2 and
    /// BoostPadAdditive1 share the action and the count 2, and only the type part separates them:
    /// SinglePlaythrough_BoostPad_2 versus Additive_BoostPad_2.
    /// </summary>
    public static Mission BoostPadSinglePlaythrough1 = new Mission("Hit 1 boost in one run!", TypeSinglePlaythrough, MissionActionBoostPad, null, 1, 1, 100);
    public static Mission BoostPadSinglePlaythrough2 = new Mission("Hit 2 boosts in one run!", TypeSinglePlaythrough, MissionActionBoostPad, null, 2, 1, 150);
    public static Mission BoostPadSinglePlaythrough3 = new Mission("Hit 3 boosts in one run!", TypeSinglePlaythrough, MissionActionBoostPad, null, 3, 1, 200);
    public static Mission BoostPadSinglePlaythrough4 = new Mission("Hit 4 boosts in one run!", TypeSinglePlaythrough, MissionActionBoostPad, null, 4, 1, 250);
    public static Mission BoostPadSinglePlaythrough5 = new Mission("Hit 5 boosts in one run!", TypeSinglePlaythrough, MissionActionBoostPad, null, 5, 2, 300);
    public static Mission BoostPadSinglePlaythrough6 = new Mission("Hit 10 boosts in one run!", TypeSinglePlaythrough, MissionActionBoostPad, null, 10, 5, 500);
    
    /// <summary>
    /// Boost pad totals; tier one already needs 2 hits, one more than the single-run tier one.
    /// </summary>
    public static Mission BoostPadAdditive1 = new Mission("Hit 2 boosts total!", TypeAdditive, MissionActionBoostPad, null, 2, 1, 100);
    public static Mission BoostPadAdditive2 = new Mission("Hit 5 boosts total!", TypeAdditive, MissionActionBoostPad, null, 5, 1, 150);
    public static Mission BoostPadAdditive3 = new Mission("Hit 10 boosts total!", TypeAdditive, MissionActionBoostPad, null, 10, 1, 200);
    public static Mission BoostPadAdditive4 = new Mission("Hit 15 boosts total!", TypeAdditive, MissionActionBoostPad, null, 15, 1, 250);
    public static Mission BoostPadAdditive5 = new Mission("Hit 25 boosts total!", TypeAdditive, MissionActionBoostPad, null, 25, 2, 300);
    public static Mission BoostPadAdditive6 = new Mission("Hit 30 boosts total!", TypeAdditive, MissionActionBoostPad, null, 30, 5, 500);
    
    /// <summary>
    /// Coin totals. CoinSinglePlaythrough6 and CoinAdditive3 both target 200 coins, and only the
    /// leading type part of their identifiers differs.
    /// </summary>
    public static Mission CoinAdditive1 = new Mission("Grab 100 coins total!", TypeAdditive, MissionActionCollect, MissionObjectCoins, 100, 1, 100);
    public static Mission CoinAdditive2 = new Mission("Grab 150 coins total!", TypeAdditive, MissionActionCollect, MissionObjectCoins, 150, 1, 150);
    public static Mission CoinAdditive3 = new Mission("Grab 200 coins total!", TypeAdditive, MissionActionCollect, MissionObjectCoins, 200, 1, 200);
    public static Mission CoinAdditive4 = new Mission("Grab 250 coins total!", TypeAdditive, MissionActionCollect, MissionObjectCoins, 250, 1, 250);
    public static Mission CoinAdditive5 = new Mission("Grab 300 coins total!", TypeAdditive, MissionActionCollect, MissionObjectCoins, 300, 2, 300);
    public static Mission CoinAdditive6 = new Mission("Grab 500 coins total!", TypeAdditive, MissionActionCollect, MissionObjectCoins, 500, 5, 500);
    
    /// <summary>
    /// SuperSaw counts within one run rise by one per tier, from 1 to 6.
    /// </summary>
    public static Mission SuperSawSinglePlaythrough1 = new Mission("Earn 1 SuperSaw in 1 run!", TypeSinglePlaythrough, MissionActionSuperSaw, null, 1, 1, 100);
    public static Mission SuperSawSinglePlaythrough2 = new Mission("Earn 2 SuperSaws in 1 run!", TypeSinglePlaythrough, MissionActionSuperSaw, null, 2, 1, 150);
    public static Mission SuperSawSinglePlaythrough3 = new Mission("Earn 3 SuperSaws in 1 run!", TypeSinglePlaythrough, MissionActionSuperSaw, null, 3, 1, 200);
    public static Mission SuperSawSinglePlaythrough4 = new Mission("Earn 4 SuperSaws in 1 run!", TypeSinglePlaythrough, MissionActionSuperSaw, null, 4, 1, 250);
    public static Mission SuperSawSinglePlaythrough5 = new Mission("Earn 5 SuperSaws in 1 run!", TypeSinglePlaythrough, MissionActionSuperSaw, null, 5, 2, 300);
    public static Mission SuperSawSinglePlaythrough6 = new Mission("Earn 6 SuperSaws in 1 run!", TypeSinglePlaythrough, MissionActionSuperSaw, null, 6, 5, 500);
    
    /// <summary>
    /// SuperSaw totals. SuperSawSinglePlaythrough2 and SuperSawAdditive1 both target 2, which
    /// yields SinglePlaythrough_SuperSaw_2 and Additive_SuperSaw_2.
    /// </summary>
    public static Mission SuperSawAdditive1 = new Mission("Get SuperSaw 2 times total!", TypeAdditive, MissionActionSuperSaw, null, 2, 1, 100);
    public static Mission SuperSawAdditive2 = new Mission("Get SuperSaw 5 times total!", TypeAdditive, MissionActionSuperSaw, null, 5, 1, 150);
    public static Mission SuperSawAdditive3 = new Mission("Get SuperSaw 10 times total!", TypeAdditive, MissionActionSuperSaw, null, 10, 1, 200);
    public static Mission SuperSawAdditive4 = new Mission("Get SuperSaw 15 times total!", TypeAdditive, MissionActionSuperSaw, null, 15, 1, 250);
    public static Mission SuperSawAdditive5 = new Mission("Get SuperSaw 20 times total!", TypeAdditive, MissionActionSuperSaw, null, 20, 2, 300);
    public static Mission SuperSawAdditive6 = new Mission("Get SuperSaw 30 times total!", TypeAdditive, MissionActionSuperSaw, null, 30, 5, 500);
    
    /// <summary>
    /// Bubble shield pops appear only as an additive family, so this action has no single-run
    /// counterpart in AllMissions.
    /// </summary>
    public static Mission BubbleBurstAdditive1 = new Mission("Pop 1 bubble shield total!", TypeAdditive, MissionActionBubbleBurst, null, 1, 1, 100);
    public static Mission BubbleBurstAdditive2 = new Mission("Pop 2 bubble shields total!", TypeAdditive, MissionActionBubbleBurst, null, 2, 1, 400);
    public static Mission BubbleBurstAdditive3 = new Mission("Pop 3 bubble shields total!", TypeAdditive, MissionActionBubbleBurst, null, 3, 1, 750);
    public static Mission BubbleBurstAdditive4 = new Mission("Pop 5 bubble shields total!", TypeAdditive, MissionActionBubbleBurst, null, 5, 1, 850);
    public static Mission BubbleBurstAdditive5 = new Mission("Pop 10 bubble shields total!", TypeAdditive, MissionActionBubbleBurst, null, 10, 2, 850);
    public static Mission BubbleBurstAdditive6 = new Mission("Pop 20 bubble shields total!", TypeAdditive, MissionActionBubbleBurst, null, 20, 5, 900);

    /// <summary>
    /// Checkpoint crossings within one run. As for every non-additive mission, the UI completion
    /// bar stays empty until the mission completes.
    /// </summary>
    public static Mission CrossCheckpointSinglePlaythrough1 = new Mission("2 checkpoints in 1 run!", TypeSinglePlaythrough, MissionActionCrossCheckpoint, null, 2, 1, 100);
    public static Mission CrossCheckpointSinglePlaythrough2 = new Mission("3 checkpoints in 1 run!", TypeSinglePlaythrough, MissionActionCrossCheckpoint, null, 3, 1, 150);
    public static Mission CrossCheckpointSinglePlaythrough3 = new Mission("4 checkpoints in 1 run!", TypeSinglePlaythrough, MissionActionCrossCheckpoint, null, 4, 1, 200);
    public static Mission CrossCheckpointSinglePlaythrough4 = new Mission("5 checkpoints in 1 run!", TypeSinglePlaythrough, MissionActionCrossCheckpoint, null, 5, 1, 350);
    public static Mission CrossCheckpointSinglePlaythrough5 = new Mission("10 checkpoints in 1 run!", TypeSinglePlaythrough, MissionActionCrossCheckpoint, null, 10, 2, 500);
    public static Mission CrossCheckpointSinglePlaythrough6 = new Mission("15 checkpoints in 1 run!", TypeSinglePlaythrough, MissionActionCrossCheckpoint, null, 15, 1, 800);
    
    /// <summary>
    /// Holds TypeSinglePlaythrough or TypeAdditive in the listed missions. The UI controller shows
    /// any value other than TypeAdditive the same way as a single-run mission.
    /// </summary>
    public string type;
    public string action;
    /// <summary>
    /// An enemy type name, MissionObjectCoins or null; null leaves the identifier without a fourth
    /// part.
    /// </summary>
    public string missionObject;
    /// <summary>
    /// Target number of actions, which is also the third identifier part.
    /// </summary>
    public int actionCount;
    /// <summary>
    /// Gems needed to skip; it ranges from 1 to 5 across the listed missions.
    /// </summary>
    public int gemCostToSkip;
    /// <summary>
    /// Coin reward, which the UI controller formats into its coinsText label.
    /// </summary>
    public int coinReward;

    /// <summary>
    /// Copies every argument into its field and only then calls loadIdentifier, which reads type,
    /// action, actionCount and missionObject. Calling it earlier would build the identifier from
    /// unset fields. The parameter coinsReward is stored in coinReward.
    /// </summary>
    public Mission(string name, string type, string action, string missionObject, int actionCount, int gemCostToSkip, int coinsReward)
    {
        this.name = name;
        this.type = type;
        this.action = action;
        this.actionCount = actionCount;
        this.missionObject = missionObject;
        this.gemCostToSkip = gemCostToSkip;
        this.coinReward = coinsReward;

        loadIdentifier();
    }

    /// <summary>
    /// Builds the list on the first call and returns the cached instance afterwards. Entries are
    /// ordered by tier: the tier-one missions of all fourteen families first, then every tier-two
    /// mission, and so on up to tier six, for 84 entries in all. A mission declared above but not
    /// added here cannot be found through GetMissionWithID.
    /// </summary>
    public static List<Mission> AllMissions()
    {
        if(_allMissions == null)
        {
            List<Mission> missions = new List<Mission>();
            missions.Add(KillTreeSinglePlaythrough1);
            missions.Add(CoinSinglePlaythrough1);
            missions.Add(KillSquirrelSinglePlaythrough1);
            missions.Add(KillSquirrelAdditive1);
            missions.Add(KillOwlSinglePlaythrough1);
            missions.Add(KillOwlAdditive1);
            missions.Add(GoNuclearAdditive1);
            missions.Add(BoostPadSinglePlaythrough1);
            missions.Add(BoostPadAdditive1);
            missions.Add(CoinAdditive1);
            missions.Add(SuperSawSinglePlaythrough1);
            missions.Add(SuperSawAdditive1);
            missions.Add(BubbleBurstAdditive1);
            missions.Add(CrossCheckpointSinglePlaythrough1);
            
            // Tier-two block, in the same family order as tier one. Because every block keeps that
            // order, consecutive tiers of a family sit fourteen positions apart.
            missions.Add(KillTreeSinglePlaythrough2);
            missions.Add(CoinSinglePlaythrough2);
            missions.Add(KillSquirrelSinglePlaythrough2);
            missions.Add(KillSquirrelAdditive2);
            missions.Add(KillOwlSinglePlaythrough2);
            missions.Add(KillOwlAdditive2);
            missions.Add(GoNuclearAdditive2);
            missions.Add(BoostPadSinglePlaythrough2);
            missions.Add(BoostPadAdditive2);
            missions.Add(CoinAdditive2);
            missions.Add(SuperSawSinglePlaythrough2);
            missions.Add(SuperSawAdditive2);
            missions.Add(BubbleBurstAdditive2);
            missions.Add(CrossCheckpointSinglePlaythrough2);
            
            missions.Add(KillTreeSinglePlaythrough3);
            missions.Add(CoinSinglePlaythrough3);
            missions.Add(KillSquirrelSinglePlaythrough3);
            missions.Add(KillSquirrelAdditive3);
            missions.Add(KillOwlSinglePlaythrough3);
            missions.Add(KillOwlAdditive3);
            missions.Add(GoNuclearAdditive3);
            missions.Add(BoostPadSinglePlaythrough3);
            missions.Add(BoostPadAdditive3);
            missions.Add(CoinAdditive3);
            missions.Add(SuperSawSinglePlaythrough3);
            missions.Add(SuperSawAdditive3);
            missions.Add(BubbleBurstAdditive3);
            missions.Add(CrossCheckpointSinglePlaythrough3);
            
            missions.Add(KillTreeSinglePlaythrough4);
            missions.Add(CoinSinglePlaythrough4);
            missions.Add(KillSquirrelSinglePlaythrough4);
            missions.Add(KillSquirrelAdditive4);
            missions.Add(KillOwlSinglePlaythrough4);
            missions.Add(KillOwlAdditive4);
            missions.Add(GoNuclearAdditive4);
            missions.Add(BoostPadSinglePlaythrough4);
            missions.Add(BoostPadAdditive4);
            missions.Add(CoinAdditive4);
            missions.Add(SuperSawSinglePlaythrough4);
            missions.Add(SuperSawAdditive4);
            missions.Add(BubbleBurstAdditive4);
            missions.Add(CrossCheckpointSinglePlaythrough4);
            
            missions.Add(KillTreeSinglePlaythrough5);
            missions.Add(CoinSinglePlaythrough5);
            missions.Add(KillSquirrelSinglePlaythrough5);
            missions.Add(KillSquirrelAdditive5);
            missions.Add(KillOwlSinglePlaythrough5);
            missions.Add(KillOwlAdditive5);
            missions.Add(GoNuclearAdditive5);
            missions.Add(BoostPadSinglePlaythrough5);
            missions.Add(BoostPadAdditive5);
            missions.Add(CoinAdditive5);
            missions.Add(SuperSawSinglePlaythrough5);
            missions.Add(SuperSawAdditive5);
            missions.Add(BubbleBurstAdditive5);
            missions.Add(CrossCheckpointSinglePlaythrough5);

            missions.Add(KillTreeSinglePlaythrough6);
            missions.Add(CoinSinglePlaythrough6);
            missions.Add(KillSquirrelSinglePlaythrough6);
            missions.Add(KillSquirrelAdditive6);
            missions.Add(KillOwlSinglePlaythrough6);
            missions.Add(KillOwlAdditive6);
            missions.Add(GoNuclearAdditive6);
            missions.Add(BoostPadSinglePlaythrough6);
            missions.Add(BoostPadAdditive6);
            missions.Add(CoinAdditive6);
            missions.Add(SuperSawSinglePlaythrough6);
            missions.Add(SuperSawAdditive6);
            missions.Add(BubbleBurstAdditive6);
            missions.Add(CrossCheckpointSinglePlaythrough6);
            
            // Assigned once the list is complete, so the null check above fails on every later
            // call and this branch does not run again.
            _allMissions = missions;
        }
        
        return _allMissions;
    }

    /// <summary>
    /// Builds the dictionary on first use by walking AllMissions, then answers with the Dictionary
    /// indexer. That indexer throws KeyNotFoundException for an ID that matches no mission and
    /// ArgumentNullException for a null ID.
    /// </summary>
    public static Mission GetMissionWithID(string missionID)
    {
        if(_missionDict == null)
        {
            _missionDict = new Dictionary<string, Mission>();
            foreach(Mission mission in AllMissions())
            {
                // Indexer assignment rather than Add means a repeated identifier does not throw.
                // The mission that comes later in AllMissions replaces the earlier one.
                _missionDict[mission.identifier] = mission;
            }
        }

        return _missionDict[missionID];
    }
    
    /// <summary>
    /// Joins type, action and actionCount with underscores, and appends an underscore and
    /// missionObject when one is set. For example, Additive, Collect, 100 and Coins give
    /// Additive_Collect_100_Coins, while SinglePlaythrough, CrossCheckpoint, 2 and null give
    /// SinglePlaythrough_CrossCheckpoint_2. The result goes into the inherited identifier field
    /// that GetMissionWithID uses as its key.
    /// </summary>
    void loadIdentifier()
    {
        string _identifier = string.Format("{0}_{1}_{2}", type, action, actionCount);
        if(missionObject != null)
        {
            _identifier += string.Format("_{0}", missionObject);
        }
        
        identifier = _identifier;
    }
}
