/*
 * Groups the inspector-editable tuning values for super saw mode.
 */
using UnityEngine;

[System.Serializable]
public struct SuperSawModeGameplayVariables
{
    public float runSpeed;
    public float endDelay;
    /// <summary>
    /// Drag control settings that apply while this mode is running.
    /// </summary>
    public PlayerDragControlVariables dragControls;
}
