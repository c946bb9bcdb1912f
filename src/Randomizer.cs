using System;
using System.Collections.Generic;

/// <summary>
/// Shared random helpers. Percent chances are 0..100; SanceInTime takes its chance as 0..1.
/// </summary>
public class Randomizer
{
    private static readonly System.Random m_random = new System.Random();
    private static Randomizer m_instance;

    private readonly Dictionary<string, float> m_lastSuccess = new Dictionary<string, float>();

    private Randomizer()
    {
    }

    public static Randomizer Instance()
    {
        if (m_instance == null)
        {
            m_instance = new Randomizer();
        }
        return m_instance;
    }

    /// <summary>
    /// True with a chance of percent out of 100 (0 never, 100 always)
    /// </summary>
    public static bool Random(float percent)
    {
        return m_random.NextDouble() * 100.0 < percent;
    }

    /// <summary>
    /// A whole number from 0 to 100, both included
    /// </summary>
    public static int RandomNumber()
    {
        return m_random.Next(0, 101);
    }

    /// <summary>
    /// A random element, or default when the list is empty
    /// </summary>
    public static T RandomFromList<T>(List<T> list)
    {
        if (list.Count == 0)
        {
            return default(T);
        }
        return list[m_random.Next(list.Count)];
    }

    /// <summary>
    /// count distinct elements (all of them when count is larger) in a new list, in random order
    /// </summary>
    public static List<T> RandomFromList<T>(List<T> list, int count)
    {
        List<T> ret = new List<T>();
        if (count <= 0)
        {
            return ret;
        }
        List<T> pool = new List<T>(list);
        int take = Math.Min(count, pool.Count);
        for (int i = 0; i < take; i++)
        {
            int j = m_random.Next(i, pool.Count);
            T picked = pool[j];
            pool[j] = pool[i];
            pool[i] = picked;
            ret.Add(picked);
        }
        return ret;
    }

    /// <summary>
    /// A random element, or default when the array is null (a config with no types) or empty
    /// </summary>
    public static T RandomFromArray<T>(T[] array)
    {
        if (array == null || array.Length == 0)
        {
            return default(T);
        }
        return array[m_random.Next(array.Length)];
    }

    public static T RandomObject<T>(params T[] objects)
    {
        return RandomFromArray(objects);
    }

    /// <summary>
    /// True, and the key is stamped again, when seconds (Time.realtimeSinceStartup) have passed since the key last succeeded
    /// (or it never did) and a roll falls under chance (0..1, 1 always)
    /// </summary>
    public bool SanceInTime(string key, float seconds, float chance)
    {
        float now = UnityEngine.Time.realtimeSinceStartup;
        float last;
        if (m_lastSuccess.TryGetValue(key, out last) && now - last < seconds)
        {
            return false;
        }
        if (m_random.NextDouble() >= chance)
        {
            return false;
        }
        m_lastSuccess[key] = now;
        return true;
    }

    /// <summary>
    /// Forgets the key's last success, so the next SanceInTime for it is not held back by time
    /// </summary>
    public void SanceInTimeRemove(string key)
    {
        m_lastSuccess.Remove(key);
    }
}
