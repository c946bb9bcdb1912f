using UnityEngine;

/// <summary>
/// Base of the components that animate in Update2. They also run in the editor ([ExecuteInEditMode]), where
/// GetDeltaTime measures the real time between two editor updates instead of Time.deltaTime.
/// </summary>
[ExecuteInEditMode]
public abstract class UpdateInEditor : MonoBehaviour
{
    private float m_LastUpdateTime;

    protected virtual void OnEnable()
    {
        m_LastUpdateTime = Time.realtimeSinceStartup;
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Update2()
    {
    }

    protected float GetDeltaTime()
    {
        if (Application.isPlaying)
        {
            return Time.deltaTime;
        }

        var now = Time.realtimeSinceStartup;
        var deltaTime = now - m_LastUpdateTime;
        m_LastUpdateTime = now;
        return deltaTime;
    }

    private void Update()
    {
        Update2();
    }
}
