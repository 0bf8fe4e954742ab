// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the parts of a GameObject, and the scripts the engine runs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized]
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        internal override string GetName()
        {
            return owner.name;
        }

        internal override void SetName(string value)
        {
            owner.name = value;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        // The object itself, then its parents; active objects only.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized]
        internal bool enabledFlag = true;

        // Turning a script off or on sends OnDisable / OnEnable when its object is active.
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (this is MonoBehaviour)
                {
                    World.EnabledChanged((MonoBehaviour)this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && !destroyed && !owner.isAsset && owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Message state, kept by the engine loop.
        [NonSerialized]
        internal bool awakeCalled;
        [NonSerialized]
        internal bool live;
        [NonSerialized]
        internal bool startCalled;
        [NonSerialized]
        internal Messages.Set messages;

        // Runs the routine at once up to its first yield, then each frame after Update; stops when the object is deactivated or destroyed.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("StartCoroutine was given no routine.");
            }
            if (destroyed || owner.isAsset || !owner.activeInHierarchy)
            {
                Debug.LogError("No coroutine runs on '" + name + "': its object is inactive, destroyed or an asset.");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }
    }
}
