/// <summary>
/// One offered revive: its gem cost and when in the run it was offered.
/// </summary>
public class GameRevive
{
    public static int maxRevives = 3;
    /// <summary>
    /// Real-time seconds the player has to accept.
    /// </summary>
    public static float secondsToRevive = 3f;

    public int gemsCost;
    public float gameTime;

    /// <summary>
    /// Doubles with each death of the run: 1, 2, 4 gems.
    /// </summary>
    public static int GemCostOfRevive(int deaths)
    {
        return 1 << (deaths > 0 ? deaths - 1 : 0);
    }

    public bool CanAfford()
    {
        return GameData.Instance.GetWallet().gems >= gemsCost;
    }
}
