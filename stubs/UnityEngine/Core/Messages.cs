// Stand-in for the engine's script messages: Awake, OnEnable, Start, Update, ... found by name on each script type, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        internal sealed class Set
        {
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo Start;
            public MethodInfo FixedUpdate;
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo OnDisable;
            public MethodInfo OnDestroy;
            public MethodInfo OnTriggerEnter;
        }

        private static readonly Dictionary<Type, Set> cache = new Dictionary<Type, Set>();

        internal static Set For(MonoBehaviour behaviour)
        {
            if (behaviour.messages == null)
            {
                Type type = behaviour.GetType();
                Set set;
                if (!cache.TryGetValue(type, out set))
                {
                    set = new Set();
                    set.Awake = Find(type, "Awake", Type.EmptyTypes);
                    set.OnEnable = Find(type, "OnEnable", Type.EmptyTypes);
                    set.Start = Find(type, "Start", Type.EmptyTypes);
                    set.FixedUpdate = Find(type, "FixedUpdate", Type.EmptyTypes);
                    set.Update = Find(type, "Update", Type.EmptyTypes);
                    set.LateUpdate = Find(type, "LateUpdate", Type.EmptyTypes);
                    set.OnDisable = Find(type, "OnDisable", Type.EmptyTypes);
                    set.OnDestroy = Find(type, "OnDestroy", Type.EmptyTypes);
                    set.OnTriggerEnter = Find(type, "OnTriggerEnter", new Type[] { typeof(Collider) });
                    cache[type] = set;
                }
                behaviour.messages = set;
            }
            return behaviour.messages;
        }

        // Any access level, declared on the script's class or one of its bases.
        private static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, flags, null, parameters, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        // Like Unity, an exception in a script is logged and the frame goes on.
        internal static void Send(MonoBehaviour target, MethodInfo method, object argument = null)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(target, argument == null ? null : new object[] { argument });
                IEnumerator routine = result as IEnumerator;
                // Any message that returns an IEnumerator is started as a coroutine here,
                // including Update, whereas Unity does this for Start but refuses a coroutine
                // Update.
                if (routine != null && !target.destroyed && target.gameObject.activeInHierarchy)
                {
                    target.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
