// Stand-in for UnityEngine.Events.UnityEvent: a list of runtime listeners called by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
    }

    // Listeners added in code are not serialized, so a copy made by Instantiate starts with none.
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction> m_Listeners;

        public void AddListener(UnityAction call)
        {
            if (m_Listeners == null) m_Listeners = new List<UnityAction>();
            m_Listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners = null;
        }

        public void Invoke()
        {
            if (m_Listeners == null) return;
            foreach (UnityAction call in m_Listeners.ToArray())
            {
                if (call != null) call();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized]
        private List<UnityAction<T0>> m_Listeners;

        public void AddListener(UnityAction<T0> call)
        {
            if (m_Listeners == null) m_Listeners = new List<UnityAction<T0>>();
            m_Listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (m_Listeners == null) return;
            foreach (UnityAction<T0> call in m_Listeners.ToArray())
            {
                if (call != null) call(arg0);
            }
        }
    }
}
