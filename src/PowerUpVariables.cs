/// <summary>
/// Tuning of the power-ups picked up during a run.
/// </summary>
[System.Serializable]
public class PowerUpVariables
{
    public PowerUpParams goldRush;
    public PowerUpParams machineGun;

    [System.Serializable]
    public class PowerUpParams
    {
        /// <summary>
        /// Seconds the power-up lasts.
        /// </summary>
        public float duration;
    }
}
