// Stand-in for UnityEngine.GameObject: a named, tagged object in the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // The Transform is always the first component.
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        // An asset (prefab) is in no scene: it gets no messages and is not found.
        internal bool isAsset;
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AttachComponent(new Transform());
            World.AddObject(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed)
                {
                    return false;
                }
                for (Transform t = transform; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (before != after)
            {
                World.ActiveInHierarchyChanged(this, after);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Awake and OnEnable run at once when the object is active; Start before its first Update.
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform))
                {
                    UseRectTransform();
                }
                return transform;
            }
            if (UsesRectTransform(componentType))
            {
                UseRectTransform();
            }
            Component component = (Component)Cloner.CreateInstance(componentType);
            AttachComponent(component);
            World.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T && !component.destroyed)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, false, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive, false);
            return found.ToArray();
        }

        // Depth first, the object itself first; inactive objects only when asked for.
        private static bool Collect<T>(GameObject go, List<T> found, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component component in go.components)
            {
                if (component is T && !component.destroyed)
                {
                    found.Add((T)(object)component);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in go.transform.children)
            {
                if (Collect(child.gameObject, found, includeInactive, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        // Stand-in only: makes this tree an asset (a prefab): in no scene, no messages, not found by FindObjectOfType;
        // Instantiate makes live copies of it. Call it before adding components, or their Awake/OnEnable have already run.
        public void MarkAsAsset()
        {
            World.MarkAsAsset(this);
        }

        internal void AttachComponent(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        // UI elements and canvases live on a RectTransform, as in Unity.
        private static bool UsesRectTransform(Type componentType)
        {
            return componentType.Namespace == "UnityEngine.UI" || componentType.Name == "Canvas";
        }

        // Swaps the plain Transform for a RectTransform, keeping pose, parent and children.
        internal void UseRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform)
            {
                return;
            }
            RectTransform rect = new RectTransform();
            rect.owner = this;
            rect.CopyPoseAndHierarchyFrom(old);
            components[0] = rect;
            old.destroyed = true;
        }
    }
}
