using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions after a delay, measured in game time (Time.deltaTime per Update). An action may add or remove
/// timeouts while it runs; new ones start counting from the next Update.
/// </summary>
public class TimeoutEngine
{
    private readonly List<TimeoutElement> m_Elements = new List<TimeoutElement>();

    public TimeoutElement Add(float time, Action fn, int times)
    {
        var element = new TimeoutElement(time, fn, times);
        m_Elements.Add(element);
        return element;
    }

    public void Remove(TimeoutElement element)
    {
        m_Elements.Remove(element);
    }

    public void Update()
    {
        foreach (var element in m_Elements.ToArray())
        {
            if (!m_Elements.Contains(element) || !element.Tick(Time.deltaTime))
            {
                continue;
            }

            if (element.IsFinished)
            {
                m_Elements.Remove(element);
            }

            element.Function();
        }
    }
}
