using DG.Tweening;

/// <summary>
/// Scale shake of an enemy that is hit but not killed.
/// </summary>
[System.Serializable]
public class EnemyBounceAnimation
{
    public float duration;
    public float amount;
    public int vibrato;
    public float randomness;
    public Ease ease;
}
