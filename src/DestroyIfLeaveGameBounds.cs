using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Simple script to destroy game objects if they leave the gameplay bounds. Useful for destroying fire after going off the screen.
/// </summary>
public class DestroyIfLeaveGameBounds : MonoBehaviour
{

	/// <summary>
	/// Cleared after the destroy so the loop stops.
	/// </summary>
	bool checkBounds = true;

	/// <summary>
	/// World bounds in x and y. Example: y = 31 is outside because it exceeds 30.
	/// </summary>
	Vector2 minBounds = new Vector3(-15, -15);
	Vector2 maxBounds = new Vector3(18, 30);

	// Use this for initialization
	void Start()
	{
		// Checks once per second, not every frame, so an object may stay out of bounds for up to
		// one second.
		StartCoroutine(CheckBoundsWithInterval(1 ));
	}

	IEnumerator CheckBoundsWithInterval(float interval)
	{
		while (gameObject != null && checkBounds)
		{
			if (!isWithinBounds())
			{
				Destroy(gameObject);
				checkBounds = false;
			}
			yield return new WaitForSeconds(interval);
		}

	}

	bool isWithinBounds()
	{
		var position = transform.position;
		// The comparisons are strict, so a position exactly on a bound counts as outside.
		bool withinXBounds = position.x > minBounds.x && position.x < maxBounds.x;
		bool withinYBounds = position.y > minBounds.y && position.y < maxBounds.y;
		return withinXBounds && withinYBounds;
	}
}
