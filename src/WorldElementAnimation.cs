using UnityEngine;

/// <summary>
/// Base of the animations of world elements that a ColliderTriggerEvent starts.
/// </summary>
public class WorldElementAnimation : MonoBehaviour
{
    /// <summary>
    /// The trigger that starts this animation.
    /// </summary>
    public ColliderTriggerEvent colliderTriggerEvent;

    protected bool playing = false;

    public virtual void Play()
    {
        playing = true;
    }

    /// <summary>
    /// True for animations written in code rather than played from an animation clip.
    /// </summary>
    public virtual bool IsHardcoded()
    {
        return false;
    }

    public virtual bool PausesUpdateWhenDead()
    {
        return false;
    }

    /// <summary>
    /// After the public fields were copied onto another object (baking copies the template's
    /// animation onto the element that replaces it), the trigger is linked to this copy.
    /// </summary>
    public void UpdateTriggerReference()
    {
        if (colliderTriggerEvent != null)
        {
            colliderTriggerEvent.AddWorldElementAnimation(this);
        }
    }
}
