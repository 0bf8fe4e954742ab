/// <summary>
/// An empty serializable class, so it stores no values of its own.
/// </summary>
[System.Serializable]
public class SawMeterUIParams
{
}
