/// <summary>
/// Stages of a speed boost, from none through acceleration and top speed to complete.
/// </summary>
public enum SpeedBoostPhase
{
	none,
	accelerating,
	maxSpeed,
	decelerating,
	complete
}
