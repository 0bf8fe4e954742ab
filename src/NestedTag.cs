using System.Collections.Generic;
using UnityEngine;
using System;


/// A heierarchical dropdown selector
[Serializable]
public class NestedTag : ISerializationCallbackReceiver
{
    /// <summary>
    /// Only the fields reached by walking ChildProperty from type are read; the rest keep whatever
    /// the inspector holds.
    /// </summary>
    public GameElementType type;
    public EnemyType enemyType;
    public PickupType pickUpType;
    public DecorationType decorationType;
    public SideEnvironmentType sideEnvironmentType;
    public PitType pitType;
    public RockType rockType;
    public PowerUpType powerUpType;
    public CheckpointType checkpointType;
    public OtherGameObjectType otherType;
    public TreeType treeType;
    // Nested dropdown helper methods.
    
    [SerializeField]
    private string cachedFullStringName;
    [NonSerialized]
    private string cachedStringName;
    /// <summary>
    /// The serialized cache wins over the name rebuilt at load, so assets keep their stored name
    /// once it has been set.
    /// </summary>
    public string fullStringValue {
        get {
            if(cachedFullStringName != null) {
                return cachedFullStringName;
            } else {
                return cachedStringName;
            }
        }
    }

    // Creates a string name from all component child selectors.
    // "Pickup Coin" etc.
    string StringName() {
        // The walk starts at type and follows ChildProperty until no child is mapped, collecting
        // each enum name along the way.
        List<string> propValues = new List<string>();
        List<string> valueTypes = new List<string>();
        // The base object type NestedTag in this example
        string prop = "type";
        while (prop != null) {
            // Access the object based on prop name
            object obj = this.GetFieldValue(prop); 
            // A null field ends the walk at the deepest level reached.
            if(obj != null) {
                // Get the field value name
                string propValue = obj.GetFieldValue("m_EnumValueAsString") as string;
                // Reads the type name of the value property on the field's class, for example
                // GameElementTypeValue.
                string valueType = GetType().GetField(prop).FieldType.GetProperty("value").PropertyType.Name;
                valueTypes.Add(valueType);
                propValues.Add(propValue);
                // Find the next child
                prop = NestedTag.ChildProperty(prop, propValue);
            } else {
                prop = null;
            }
        }
        string stringName = string.Empty;
        if(propValues.Count > 0) {
            // Only the deepest level names the tag, so an enemy of type tree resolves to the tree
            // entry.
            int i = propValues.Count - 1;
            // Gives type name, then value name, joined by a dot.
            stringName = NestedTag.GetStringName(valueTypes[i], propValues[i]);
        }
        return stringName;
    }

    public static string GetStringName(string valueType, string propValue) {
        return valueType + "." + propValue;
    }
    
public void OnBeforeSerialize() {    
}

public void OnAfterDeserialize() {
    // Don't overwrite existing assets unless we're actively trying to populate string, otherwise Unity will 
    // Serialize when it tries to access value, which will be null since can't be accessed at that time.
    // https://forum.unity.com/threads/changes-to-serialized-fields-are-lost-during-cooking.552844/
    // Problem: designers overwrite on existing assets from legacy, this preserves existing assets
    if(cachedFullStringName == null) {
        // Rebuilds only the non-serialized name; cachedFullStringName is never written here.
        ReloadStringValue();    
    }
}

public void ReloadStringValue() {
    cachedStringName = StringName();
}
    
    // Returns the child prop key of a prop value
    public static string ChildProperty(string prop,  string propValue) {
        // Only type and enemyType have children; every other prop ends the walk.
        string childProp = null; // Recurse to next child prop
        // Each prop needs a separate case
        if (prop == "type") {
            childProp = GameElementChildren(propValue);
        } else if (prop == "enemyType") {
            childProp = EnemyTypeChildren(propValue);
        }
        
        return childProp;
    }
    
    /// Child's Functions ///
    
    // If no children of this type, return null
    
    public static string GameElementChildren(string typeStringValue) {

        // Values missing from the map, such as Tree or Rock at this level, return null and end the
        // walk.
        GameElementTypeValue type = EnumHelper.GetEnum<GameElementTypeValue>(typeStringValue);
        return new Dictionary<GameElementTypeValue, string>() {
            {    GameElementTypeValue.Enemy, "enemyType"}, {GameElementTypeValue.Decoration, "decorationType" }, {GameElementTypeValue.SideEnvironment, "sideEnvironmentType"}, {GameElementTypeValue.Pickup, "pickUpType" }, {GameElementTypeValue.Pit, "pitType" }, {GameElementTypeValue.PowerUp, "powerUpType"}, {GameElementTypeValue.Checkpoint, "checkpointType" }, {GameElementTypeValue.Other, "otherType"},
        }.GetValueOrDefault(type);
    }
    
    public static string EnemyTypeChildren(string typeStringValue)
    {
        // Only RockBarrier and Tree go deeper; other enemies are leaves.
        EnemyTypeValue type = EnumHelper.GetEnum<EnemyTypeValue>(typeStringValue);
        return new Dictionary<EnemyTypeValue, string>() {
            {    EnemyTypeValue.RockBarrier, "rockType"},
            {EnemyTypeValue.Tree, "treeType"},
        }.GetValueOrDefault(type);
    }
}
