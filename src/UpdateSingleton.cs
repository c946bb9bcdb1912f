/*
 * Keeps one lazily created instance that runs registered actions: plain actions on every
 * CoreUpdate call, timed ones through a TimeoutEngine. A dictionary records each action once,
 * mapping it to its TimeoutElement or to null for per-call actions, so Remove knows where to
 * unregister it.
 */
using System;
using System.Collections.Generic;

class UpdateSingleton
{
    private TimeoutEngine m_TimeoutEngine;
    private Action m_Update;
    private Dictionary<Action, TimeoutElement> m_UniqueActions;

    private static UpdateSingleton m_Instance;

    public UpdateSingleton()
    {
        m_UniqueActions = new Dictionary<Action, TimeoutElement>();
        m_TimeoutEngine = new TimeoutEngine();
    }

    public static UpdateSingleton Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new UpdateSingleton();
            }

            return m_Instance;
        }
    }

    public void Add(Action function, float time)
    {
        if (!m_UniqueActions.ContainsKey(function))
        {
            // An action that is already registered, in either form, is ignored even if the time
            // differs.
            m_UniqueActions[function] = m_TimeoutEngine.Add(time, function, int.MaxValue);
        }
    }

    public void Add(Action function)
    {
        if (!m_UniqueActions.ContainsKey(function))
        {
            m_Update += function;
            m_UniqueActions[function] = null;
        }
    }

    public void Remove(Action function)
    {
        if (m_UniqueActions.ContainsKey(function))
        {
            var te = m_UniqueActions[function];

            if (te == null)
            {
                m_Update -= function;
            }
            else
            {
                m_TimeoutEngine.Remove(te);
            }

            m_UniqueActions.Remove(function);
        }
    }

    public void CoreUpdate()
    {
        // The null check covers an empty invocation list, e.g. after the last per-call action is
        // removed.
        if (m_Update != null)
        {
            m_Update();
        }

        m_TimeoutEngine.Update();
    }
}
