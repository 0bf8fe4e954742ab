/// <summary>
/// Serializable class with no fields, so an instance saves and loads with no values of its own.
/// </summary>
[System.Serializable]
public class GamePlayUIVariables
{
}
