/*
 * Moves reward completion onto Unity's frame loop: code anywhere sets the static _TriggerReward
 * flag, and the next Update on an instance in the scene dispatches SIGNAL_REWARDED_AD_FINISHED
 * once and then clears the flag.
 */
using strange.extensions.signal.impl;
using UnityEngine;

public class AdsSignalDispatcher : MonoBehaviour
{
    public static Signal SIGNAL_REWARDED_AD_FINISHED = new Signal();
    public static bool _TriggerReward;

    private static AdsSignalDispatcher m_istance;

    public static AdsSignalDispatcher _Instance
    {
        get
        {
            return m_istance ?? (m_istance = FindObjectOfType<AdsSignalDispatcher>());
        }
    }

    void Awake()
    {
        m_istance = this;
    }

    void Update()
    {
        if (_TriggerReward)
        {
            SIGNAL_REWARDED_AD_FINISHED.Dispatch();
            Debug.Log("Reward triggered");
            _TriggerReward = false;
        }
    }

    /// <summary>
    /// Any event string containing REWARDAPPROVEDINFO raises the reward flag.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            _TriggerReward = true;
        }
    }
}
