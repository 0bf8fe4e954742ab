// Stand-in for UnityEngine.Resources: assets loaded by path from what the host registered; an unknown path loads null.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Stand-in only: makes an asset loadable under a path (without extension, as Resources paths are).
        // A GameObject registered here becomes an asset (see GameObject.MarkAsAsset).
        public static void Register(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null && !go.isAsset)
            {
                go.MarkAsAsset();
            }
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        // For a component type, the component on a registered GameObject.
        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (asset is T)
            {
                return (T)asset;
            }
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return go.GetComponent<T>();
            }
            return null;
        }

        // Done on the next frame.
        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest(Load(path));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        internal static void Clear()
        {
            assets.Clear();
        }
    }
}
