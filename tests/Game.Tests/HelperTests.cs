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
}
