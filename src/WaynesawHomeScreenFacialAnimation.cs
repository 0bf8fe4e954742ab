/// <summary>
/// An empty serializable class with no fields or behavior of its own.
/// </summary>
[System.Serializable]
public class WaynesawHomeScreenFacialAnimation
{
}
