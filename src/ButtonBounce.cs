/// <summary>
/// How a button punches its scale when clicked.
/// </summary>
[System.Serializable]
public class ButtonBounce
{
    public float bounceStrength = 0.1f;
    public float duration = 0.2f;
    public int vibrato = 1;
}
