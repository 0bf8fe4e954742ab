// Stand-in for the engine's scene bookkeeping: the live objects and scripts, their activation messages and destruction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class World
    {
        // Scene objects (not assets) in creation order, and the scripts and colliders on them.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();

        private struct PendingDestroy
        {
            public Object target;
            public double time;
        }

        private static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
        private static bool removedSome;

        internal static void AddObject(GameObject go)
        {
            objects.Add(go);
        }

        // A component joins the scene with its object: Awake and OnEnable now if the object is active.
        internal static void ComponentAdded(Component component)
        {
            GameObject go = component.gameObject;
            if (go.isAsset)
            {
                return;
            }
            Register(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && go.activeInHierarchy)
            {
                Wake(behaviour);
            }
        }

        private static void Register(Component component)
        {
            if (component is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)component);
            }
            else if (component is Collider)
            {
                colliders.Add((Collider)component);
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.destroying)
            {
                return;
            }
            Messages.Set messages = Messages.For(behaviour);
            if (!behaviour.awakeCalled)
            {
                behaviour.awakeCalled = true;
                Messages.Send(behaviour, messages.Awake);
            }
            if (behaviour.enabledFlag && !behaviour.live && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.live = true;
                Messages.Send(behaviour, messages.OnEnable);
            }
        }

        private static void PutToSleep(MonoBehaviour behaviour)
        {
            Coroutines.StopAll(behaviour);
            if (behaviour.live)
            {
                behaviour.live = false;
                Messages.Send(behaviour, Messages.For(behaviour).OnDisable);
            }
        }

        // The object (and the active part of its tree) became active or inactive in the hierarchy.
        internal static void ActiveInHierarchyChanged(GameObject go, bool active)
        {
            if (go.isAsset || go.destroyed)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null || behaviour.destroyed)
                {
                    continue;
                }
                if (active && go.activeInHierarchy)
                {
                    Wake(behaviour);
                }
                else if (!active)
                {
                    PutToSleep(behaviour);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelfFlag)
                {
                    ActiveInHierarchyChanged(child.gameObject, active);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour behaviour)
        {
            GameObject go = behaviour.gameObject;
            if (go == null || go.isAsset || behaviour.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            if (behaviour.enabledFlag)
            {
                Wake(behaviour);
            }
            else if (behaviour.live)
            {
                behaviour.live = false;
                Messages.Send(behaviour, Messages.For(behaviour).OnDisable);
            }
        }

        // The tree leaves the scene silently and becomes an asset.
        internal static void MarkAsAsset(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go.isAsset = true;
                objects.Remove(go);
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour)
                    {
                        Coroutines.StopAll((MonoBehaviour)component);
                        ((MonoBehaviour)component).live = false;
                        behaviours.Remove((MonoBehaviour)component);
                    }
                    else if (component is Collider)
                    {
                        colliders.Remove((Collider)component);
                    }
                }
            }
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddTree(root, list);
            return list;
        }

        private static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                AddTree(child.gameObject, list);
            }
        }

        internal static List<Object> FindObjects(Type type, bool firstOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component component in go.components)
                {
                    if (type.IsInstanceOfType(component) && !component.destroyed)
                    {
                        found.Add(component);
                    }
                }
                if (firstOnly && found.Count > 0)
                {
                    break;
                }
            }
            return found;
        }

        internal static void QueueDestroy(Object target, float delay)
        {
            if (ReferenceEquals(target, null))
            {
                return;
            }
            PendingDestroy pending = new PendingDestroy();
            pending.target = target;
            pending.time = Time.timeValue + Math.Max(0f, delay);
            destroyQueue.Add(pending);
        }

        // At the end of the frame: everything whose delay has run out.
        internal static void RunDestroyQueue()
        {
            if (destroyQueue.Count == 0)
            {
                return;
            }
            List<PendingDestroy> due = new List<PendingDestroy>();
            for (int i = destroyQueue.Count - 1; i >= 0; i--)
            {
                if (destroyQueue[i].time <= Time.timeValue)
                {
                    due.Insert(0, destroyQueue[i]);
                    destroyQueue.RemoveAt(i);
                }
            }
            foreach (PendingDestroy pending in due)
            {
                DestroyNow(pending.target);
            }
        }

        // OnDisable then OnDestroy for the scripts that had woken, children included; then the objects count as null.
        internal static void DestroyNow(Object target)
        {
            if (!Object.IsAlive(target) || target.destroying)
            {
                return;
            }
            GameObject go = target as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
            }
            else if (target is Transform)
            {
                Debug.LogError("A Transform goes only with its GameObject; destroy that instead.");
            }
            else if (target is Component)
            {
                DestroyComponent((Component)target);
            }
            else
            {
                target.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject root)
        {
            List<GameObject> tree = Tree(root);
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in tree)
            {
                go.destroying = true;
                foreach (Component component in go.components)
                {
                    component.destroying = true;
                    if (component is MonoBehaviour && !component.destroyed)
                    {
                        scripts.Add((MonoBehaviour)component);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in scripts)
            {
                PutToSleep(behaviour);
            }
            foreach (MonoBehaviour behaviour in scripts)
            {
                if (behaviour.awakeCalled && !behaviour.gameObject.isAsset)
                {
                    Messages.Send(behaviour, Messages.For(behaviour).OnDestroy);
                }
            }
            Transform parent = root.transform.parentTransform;
            if (parent != null)
            {
                parent.children.Remove(root.transform);
                root.transform.parentTransform = null;
            }
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                    if (component is MonoBehaviour)
                    {
                        Coroutines.StopAll((MonoBehaviour)component);
                    }
                }
            }
            removedSome = true;
        }

        private static void DestroyComponent(Component component)
        {
            component.destroying = true;
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                PutToSleep(behaviour);
                if (behaviour.awakeCalled && !behaviour.gameObject.isAsset)
                {
                    Messages.Send(behaviour, Messages.For(behaviour).OnDestroy);
                }
                Coroutines.StopAll(behaviour);
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            removedSome = true;
        }

        // Drops destroyed objects from the lists (once per frame).
        internal static void Compact()
        {
            if (!removedSome)
            {
                return;
            }
            removedSome = false;
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        // Scene objects that don't survive a scene load (or all of them), destroyed at once.
        internal static void DestroyScene(bool includeDontDestroyOnLoad)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parentTransform == null && (includeDontDestroyOnLoad || !go.dontDestroyOnLoad))
                {
                    DestroyGameObject(go);
                }
            }
            Compact();
        }

        internal static void Clear()
        {
            // Scripts may make new objects while being destroyed; a few rounds, then the rest go silently.
            for (int round = 0; round < 3 && objects.Count > 0; round++)
            {
                DestroyScene(true);
            }
            // Objects still left after three rounds are only flagged destroyed. Their scripts get
            // no OnDisable or OnDestroy, unlike Unity at teardown.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            destroyQueue.Clear();
            removedSome = false;
        }
    }
}
