using UnityEngine;

public static class ComponentExtensions
{
    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        return component.gameObject.GetOrAddComponent<T>();
    }

    /// <summary>
    /// Destroys the component's GameObject if both still exist, so calling it again is harmless.
    /// </summary>
    public static void SafeDestroy(this Component component)
    {
        if (component != null && component.gameObject != null)
        {
            Object.Destroy(component.gameObject);
        }
    }
}
