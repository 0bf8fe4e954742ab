/// <summary>
/// Touch input tuning.
/// </summary>
[System.Serializable]
public class TouchControlsVariables
{
    /// <summary>
    /// Seconds a touch must be held to count as a long press.
    /// </summary>
    public float longPressTime;
}
