using UnityEngine;

/**  
 * One choice from the list is chosen during play and moved to where this gameObject is located
 */
public class RandomizedWorldElementSet : MonoBehaviour
{
	public RandomizedWorldElement[] elements;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
