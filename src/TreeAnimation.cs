using DG.Tweening;

/// <summary>
/// Wind sway of the trees' blend shapes.
/// </summary>
[System.Serializable]
public class TreeAnimation
{
    public bool animateWind;
    public float startDistanceFromPlayer;
    public float randomOffsetTime;
    public float duration;
    public Ease easeOutwards;
    public Ease easeInwards;
}
