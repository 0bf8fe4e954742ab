using UnityEngine;

[System.Serializable]
/**  
 * Describes a world element and the probability of it being 
 * chosen in a set
 */
public class RandomizedWorldElement
{
	public GameObject gameObject;
	/// <summary>
	/// Relative weight compared with the other elements in the same set, not a 0 to 1 probability.
	/// </summary>
	public float probabilityWeight;
}
