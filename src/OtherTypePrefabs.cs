using UnityEngine;

[System.SerializableAttribute]
/** These prefabs don't fit neatly into a category
 */
public class OtherTypePrefabs : PrefabGroup
{
	//----------Barn----------
	public GameObject barn;
	//----------Others----------
	public GameObject speedBoost;
	/// <summary>
	/// Ramp start and end pieces are separate, so a ramp needs both placed.
	/// </summary>
	public GameObject forestRampStart;
	public GameObject forestRampEnd;
	public GameObject forestElevatedPlatform;
	//----------Forest River----------
	public GameObject bridgeOnOff;
	public GameObject bridgeMainSegment;
	//----------Runnable Logs----------
	public GameObject runnableLogA;
	/// <summary>
	/// Log variants A and B; the end cap closes a run of runnable logs.
	/// </summary>
	public GameObject runnableLogB;
	public GameObject runnableLogEndCap;
}
