/// <summary>
/// Frame rates measured by an FPSCounter over the frames it sampled.
/// </summary>
public class FPSReading {
	public float HighestFPS;
	public float AverageFPS;
	public float LowestFPS;
}
