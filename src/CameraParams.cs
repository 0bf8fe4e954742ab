/*
 * Holds the camera tuning read through GameVariables.cameraParams. SettingsForMode maps each
 * CameraViewMode to one of the eight pose fields, which CameraController.SetViewMode jumps or
 * tweens to. Each of the nine shake fields is passed to StartShake by exactly one CameraController
 * method.
 */
using UnityEngine;

/// <summary>
/// Camera tuning held in GameVariables: one CameraSettings pose per CameraViewMode and the shakes
/// CameraController plays.
/// </summary>
[System.Serializable]
public class CameraParams
{
    /// <summary>
    /// A shake swings the camera along strength, vibrato times over duration, fading out to rest.
    /// </summary>
    [System.Serializable]
    public class ShakeSettings
    {
        /// <summary>
        /// Seconds that the linear 0-to-1 shake tween runs.
        /// </summary>
        public float duration;
        /// <summary>
        /// Peak offset. CameraController adds strength * sin(x * vibrato * 2π) * (1 - x), so with
        /// vibrato 2 at x 0.125 the offset is 0.875 * strength.
        /// </summary>
        public Vector3 strength;
        /// <summary>
        /// Whole sine swings over the shake; 0 leaves the camera still.
        /// </summary>
        public int vibrato;
    }

    /// <summary>
    /// Order 0 and 1 draw the space above the header in the inspector.
    /// </summary>
    [Space(order = 0)]
    [Header("View Modes", order = 1)]
    public CameraSettings normal;
    public CameraSettings sawMode;
    public CameraSettings supersawMode;
    public CameraSettings speedBoost;
    public CameraSettings deadNormal;
    public CameraSettings deadNuke;
    public CameraSettings pregameAnimation;
    public CameraSettings bulletTime;

    [Space(order = 0)]
    [Header("Shakes", order = 1)]
    public ShakeSettings shake = new ShakeSettings();
    public ShakeSettings smallShake = new ShakeSettings();
    public ShakeSettings largeShake = new ShakeSettings();
    public ShakeSettings bubbleShieldShake = new ShakeSettings();
    public ShakeSettings landImpactShake = new ShakeSettings();
    public ShakeSettings sawModeShake = new ShakeSettings();
    public ShakeSettings superSawShake = new ShakeSettings();
    public ShakeSettings sawModeExhaustedShake = new ShakeSettings();
    public ShakeSettings nukeDeathShake = new ShakeSettings();

    /// <summary>
    /// CameraViewMode.Normal and any mode without a case fall through to default and get normal.
    /// </summary>
    public CameraSettings SettingsForMode(CameraViewMode mode)
    {
        switch (mode)
        {
            case CameraViewMode.SawMode:
                return sawMode;
            case CameraViewMode.SupersawMode:
                return supersawMode;
            case CameraViewMode.SpeedBoost:
                return speedBoost;
            case CameraViewMode.DeadNormal:
                return deadNormal;
            case CameraViewMode.DeadNuke:
                return deadNuke;
            case CameraViewMode.PregameAnimation:
                return pregameAnimation;
            case CameraViewMode.BulletTime:
                return bulletTime;
            default:
                return normal;
        }
    }
}
