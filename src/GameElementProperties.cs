using UnityEngine;

// wrapper file for everything needed in a game element prefab
[System.Serializable]
public class GameElementProperties : ISerializationCallbackReceiver {
	/// <summary>
	/// Legacy fields kept so old data can be turned into a nestedTag.
	/// </summary>
	public GameElementType type;            // maintain for migration purposes
	public EnemyType enemyType;
	public PickupType pickUpType;
	public DecorationType decorationType;
	public SideEnvironmentType sideEnvironmentType;
	public bool hasMigrated;                // specify if we've migrated to nested tag yet or not for this game element
    public NestedTag nestedTag;
    public bool isCompositeElement;
    public bool isRandomizedElement;
    public RandomizedType randomizedType;
	public NestedTag NestedTagData() {
		NestedTag tag = new NestedTag ();
		tag.type = type;
		tag.enemyType = enemyType;
		tag.pickUpType = pickUpType;
		tag.decorationType = decorationType;
		tag.sideEnvironmentType = sideEnvironmentType;
		tag.ReloadStringValue ();
		return tag;
	}

    public void OnBeforeSerialize() {
    }

	/// <summary>
	/// Migrates data once: legacy fields are copied into nestedTag and hasMigrated is set, so later
	/// loads keep the stored nestedTag.
	/// </summary>
	public void OnAfterDeserialize() {
		if (!hasMigrated) {
			hasMigrated = true;
			nestedTag = NestedTagData ();
		}
    }
}
