using UnityEngine;

/// <summary>
/// Makes screens. The registry resource at ResourcePaths.ViewControllerManager is a GameObject whose
/// children are the screen prefabs; GetVC copies the first child holding T and puts the copy under
/// the UI root, the GameSceneController's GameObject.
/// </summary>
public static class ViewControllerManager
{
    /// <summary>
    /// Every call makes a new copy; the caller destroys it when done.
    /// </summary>
    public static T GetVC<T>() where T : Component
    {
        GameObject registry = ResourcePaths.ViewControllerManager.LoadPrefab();
        Transform registryTransform = registry.transform;

        for (int i = 0; i < registryTransform.childCount; i++)
        {
            GameObject prefab = registryTransform.GetChild(i).gameObject;
            if (prefab.GetComponent<T>() != null)
            {
                GameObject screen = Object.Instantiate<GameObject>(prefab);
                screen.name = prefab.name;
                screen.transform.SetParent(UIRoot(), false);
                return screen.GetComponent<T>();
            }
        }

        Debug.LogWarning(string.Format("No screen prefab holds {0}", typeof(T).Name));
        return null;
    }

    static Transform UIRoot()
    {
        return Singleton<GameSceneController>.Instance.transform;
    }
}
