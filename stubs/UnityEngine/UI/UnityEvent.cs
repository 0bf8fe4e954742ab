// Stand-in for UnityEngine.Events.UnityEvent: a list of runtime listeners called by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    // Listeners added in code are not serialized, so a copy made by Instantiate starts with none.
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        private List<UnityAction> listeners;

        public void AddListener(UnityAction call)
        {
            if (listeners == null) listeners = new List<UnityAction>();
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners = null;
        }

        public void Invoke()
        {
            if (listeners == null) return;
            foreach (UnityAction call in listeners.ToArray())
            {
                if (call != null) call();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized]
        private List<UnityAction<T0>> listeners;

        public void AddListener(UnityAction<T0> call)
        {
            if (listeners == null) listeners = new List<UnityAction<T0>>();
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (listeners == null) return;
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                if (call != null) call(arg0);
            }
        }
    }
}
