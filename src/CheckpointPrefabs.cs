using UnityEngine;

/** References to checkpoint prefab objects
 * 
 */
[System.Serializable]
public class CheckpointPrefabs : PrefabGroup
{
	//----------Checkpoints----------
	public GameObject checkpoint;
}
