using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger collider in a segment that starts its world element animations (a hiker starting to
/// run, ...) when the player runs into it. It fires once.
/// </summary>
public class ColliderTriggerEvent : MonoBehaviour
{
    public List<WorldElementAnimation> worldElementAnimations = new List<WorldElementAnimation>();

    private bool hasTriggered = false;

    public void StartColliderTriggerEvent()
    {
        if (hasTriggered)
        {
            return;
        }
        hasTriggered = true;

        foreach (WorldElementAnimation worldElementAnimation in worldElementAnimations)
        {
            // Animations whose object is gone (destroyed templates) are skipped.
            if (worldElementAnimation != null)
            {
                worldElementAnimation.Play();
            }
        }
    }

    /// <summary>
    /// Links an animation to this trigger once.
    /// </summary>
    public void AddWorldElementAnimation(WorldElementAnimation worldElementAnimation)
    {
        if (!worldElementAnimations.Contains(worldElementAnimation))
        {
            worldElementAnimations.Add(worldElementAnimation);
        }
    }
}
