/// <summary>
/// World building distances and update rate.
/// </summary>
[System.Serializable]
public class PerformanceVariables
{
    public float worldUpdateInterval;
    public float drawDistance;
    public float destroyPassedDistance;
    public float preloadDistance;
    public float distanceBuffer;
}
