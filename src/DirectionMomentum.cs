/*
 * Plain data holders: a timed rotation, and the start and end state of a saw-mode run.
 */
using UnityEngine;
 
public class DirectionMomentum 
{
	public Quaternion rotation;
	public float startTime;
	public float duration;
}

public class SawModeRun 
{
	public float startTime;
	public bool startedOnFloor;
	public Vector3 startPosition;
	public float startFloorY;
	public float endTime;
}
