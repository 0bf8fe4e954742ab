// Stand-in for UnityEngine.Object: the base of everything the engine owns, with Unity's rule that a destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
    }

    public class Object
    {
        private string nameValue = "";

        // Set once the object is destroyed; from then on it compares equal to null.
        [NonSerialized]
        internal bool destroyed;
        // Set while OnDisable/OnDestroy are being sent for its destruction.
        [NonSerialized]
        internal bool destroying;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return nameValue;
        }

        internal virtual void SetName(string value)
        {
            nameValue = value;
        }

        public HideFlags hideFlags { get; set; }

        // A live copy in the scene of a GameObject tree (or of the tree around a component).
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null);
        }

        // Removed at the end of the frame.
        public static void Destroy(Object obj)
        {
            World.QueueDestroy(obj, 0f);
        }

        public static void DestroyImmediate(Object obj)
        {
            World.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        // Scene objects on active GameObjects only, like Unity: no assets, nothing inactive.
        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = World.FindObjects(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = World.FindObjects(typeof(T), false);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)found[i];
            }
            return result;
        }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // Like Unity: a destroyed object equals null, and two objects are equal only when they are the same one.
        private static bool CompareObjects(Object x, Object y)
        {
            if (ReferenceEquals(x, null))
            {
                return !IsAlive(y);
            }
            if (ReferenceEquals(y, null))
            {
                return !IsAlive(x);
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public override bool Equals(object other)
        {
            Object otherObject = other as Object;
            if (ReferenceEquals(otherObject, null) && other != null)
            {
                return false;
            }
            return CompareObjects(this, otherObject);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
