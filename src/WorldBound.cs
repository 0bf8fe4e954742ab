/// <summary>
/// The x limits of a lane and its floor height.
/// </summary>
public struct WorldBound
{
    public float left;
    public float right;
    public float bottom;
}
