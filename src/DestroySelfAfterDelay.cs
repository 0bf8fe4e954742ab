/*
 * Destroys its own game object delay seconds after Start, through a coroutine that waits once and
 * then calls Destroy.
 */
using UnityEngine;
using System.Collections;

public class DestroySelfAfterDelay : MonoBehaviour
{

	public float delay;

	// Use this for initialization
	void Start()
	{
		StartCoroutine(DestroySelf(delay));
	}

	IEnumerator DestroySelf(float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}
}
