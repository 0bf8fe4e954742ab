using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests
{
    static string Tag(string type, string field, string value, string deeperField = null, string deeperValue = null)
    {
        string json = "{\"type\":{\"m_EnumValueAsString\":\"" + type + "\"},\"" + field + "\":{\"m_EnumValueAsString\":\"" + value + "\"}";
        if (deeperField != null)
        {
            json += ",\"" + deeperField + "\":{\"m_EnumValueAsString\":\"" + deeperValue + "\"}";
        }
        return json + "}";
    }

    [Fact]
    public void NestedTagLoadedThroughJsonUtilityNamesItsDeepestLevel()
    {
        TestScene.Boot();
        Assert.Equal("TreeTypeValue.WoodsTreeVariantB", JsonUtility.FromJson<NestedTag>(Tag("Enemy", "enemyType", "Tree", "treeType", "WoodsTreeVariantB")).fullStringValue);
        Assert.Equal("PickupTypeValue.Coin", JsonUtility.FromJson<NestedTag>(Tag("Pickup", "pickUpType", "Coin")).fullStringValue);
        Assert.Equal("EnemyTypeValue.Squirrel", JsonUtility.FromJson<NestedTag>(Tag("Enemy", "enemyType", "Squirrel", "treeType", "WoodsTreeVariantB")).fullStringValue);
    }

    [Fact]
    public void GameElementPropertiesMigratesItsLegacyFieldsOnce()
    {
        TestScene.Boot();
        string legacy = Tag("Pickup", "pickUpType", "Coin").Replace("}}", "},\"hasMigrated\":false}");
        GameElementProperties properties = JsonUtility.FromJson<GameElementProperties>(legacy);
        Assert.True(properties.hasMigrated);
        Assert.Equal("PickupTypeValue.Coin", properties.nestedTag.fullStringValue);

        properties.pickUpType = new PickupType { value = PickupTypeValue.Gem };
        GameElementProperties reloaded = JsonUtility.FromJson<GameElementProperties>(JsonUtility.ToJson(properties));
        Assert.Equal("PickupTypeValue.Coin", reloaded.nestedTag.fullStringValue);
    }

    [Fact]
    public void MissionsAreFoundByTheirOwnIdentifiersAndKillMissionsNameTheEnemyTag()
    {
        TestScene.Boot();
        List<Mission> missions = Mission.AllMissions();
        Assert.Equal(missions.Count, missions.Select(m => m.identifier).Distinct().Count());
        foreach (Mission mission in missions)
        {
            Assert.Same(mission, Mission.GetMissionWithID(mission.identifier));
        }
        Assert.Equal("SinglePlaythrough_Collect_10_Coins", Mission.CoinSinglePlaythrough1.identifier);
        Assert.Throws<KeyNotFoundException>(() => Mission.GetMissionWithID("Unknown"));

        EnemyType killed = new EnemyType();
        killed.value = EnemyTypeValue.Tree;
        Assert.Equal(killed.m_EnumValueAsString, Mission.KillTreeSinglePlaythrough1.missionObject);
    }
}
