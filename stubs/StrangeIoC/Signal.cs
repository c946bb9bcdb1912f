// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): listeners are held once each (adding one
// twice keeps one), AddOnce listeners are dropped after their first dispatch, RemoveListenerAll clears all.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal<TDelegate> where TDelegate : class
    {
        private readonly List<TDelegate> m_Listeners = new List<TDelegate>();
        private readonly List<TDelegate> m_Once = new List<TDelegate>();

        public void AddListener(TDelegate callback)
        {
            if (!m_Listeners.Contains(callback)) m_Listeners.Add(callback);
        }

        public void AddOnce(TDelegate callback)
        {
            if (!m_Once.Contains(callback)) m_Once.Add(callback);
        }

        public void RemoveListener(TDelegate callback)
        {
            m_Listeners.Remove(callback);
            m_Once.Remove(callback);
        }

        public void RemoveListenerAll()
        {
            m_Listeners.Clear();
            m_Once.Clear();
        }

        public void RemoveAllListeners() { RemoveListenerAll(); }

        protected void Raise(Action<TDelegate> invoke)
        {
            var once = m_Once.ToArray();
            m_Once.Clear();
            foreach (var l in m_Listeners.ToArray()) invoke(l);
            foreach (var l in once) invoke(l);
        }
    }

    public class Signal : BaseSignal<Action>
    {
        public void Dispatch() { Raise(l => l()); }
    }

    public class Signal<T> : BaseSignal<Action<T>>
    {
        public void Dispatch(T type1) { Raise(l => l(type1)); }
    }

    public class Signal<T, U> : BaseSignal<Action<T, U>>
    {
        public void Dispatch(T type1, U type2) { Raise(l => l(type1, type2)); }
    }

    public class Signal<T, U, V> : BaseSignal<Action<T, U, V>>
    {
        public void Dispatch(T type1, U type2, V type3) { Raise(l => l(type1, type2, type3)); }
    }
}
