/*
 * Extension methods on GameObject that fetch or add a component, test for one, and set the layer
 * on an object alone or on its whole hierarchy. The recursive layer setters walk the tree
 * depth-first by calling themselves on each child with recursive true.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }

        return component;
    }

    public static bool HasComponent<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponent<T>() != null;
    }

    /// <summary>
    /// Layers.SetLayer on this object and, if recursive, on every descendant.
    /// </summary>
    public static void SetLayer(this GameObject gameObject, string layer, bool recursive = false)
    {
        // The string overload goes through Layers.SetLayer for each object, while the int overload
        // below assigns gameObject.layer directly.
        Layers.SetLayer(gameObject, layer);
        if (recursive)
        {
            Transform transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetLayer(layer, true);
            }
        }
    }

    public static void SetLayer(this GameObject gameObject, int layer, bool recursive = false)
    {
        gameObject.layer = layer;
        if (recursive)
        {
            Transform transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetLayer(layer, true);
            }
        }
    }
}
