using UnityEngine;

/// <summary>
/// A touch that can come from either a real touch or a simulated mouse touch.
/// </summary>
public class GenericTouch {

	public TouchPhase phase;
	public Vector2 position;

	/// <summary>
	/// Keeps only phase and position; finger id and other touch data are dropped.
	/// </summary>
	public static GenericTouch GenericTouchFromTouch(Touch touch) {
		return new GenericTouch () { phase = touch.phase, position = touch.position };
	}
}
