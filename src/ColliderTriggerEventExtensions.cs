using UnityEngine;

public static class ColliderTriggerEventExtensions
{
    /// <summary>
    /// True for objects carrying a ColliderTriggerEvent.
    /// </summary>
    public static bool IsColliderTriggerEvent(this GameObject gameObject)
    {
        return gameObject.GetComponent<ColliderTriggerEvent>() != null;
    }
}
