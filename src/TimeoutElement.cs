using System;

/// <summary>
/// One timeout of a TimeoutEngine: fires every Time seconds while runs remain (0 and 1 both mean once,
/// int.MaxValue means for ever).
/// </summary>
public class TimeoutElement
{
    private float m_Elapsed;
    private int m_TimesLeft;

    public TimeoutElement(float time, Action function, int times)
    {
        Time = time;
        Function = function;
        m_TimesLeft = Math.Max(1, times);
    }

    public float Time { get; private set; }

    public Action Function { get; private set; }

    public bool IsFinished
    {
        get { return m_TimesLeft <= 0; }
    }

    public bool Tick(float deltaTime)
    {
        m_Elapsed += deltaTime;
        if (m_Elapsed < Time)
        {
            return false;
        }

        m_Elapsed -= Time;
        if (m_TimesLeft != int.MaxValue)
        {
            m_TimesLeft--;
        }
        return true;
    }
}
