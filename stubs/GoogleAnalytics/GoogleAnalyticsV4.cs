// Stand-in for the Google Analytics V4 Unity plug-in's component (global class GoogleAnalyticsV4). Nothing is sent
// anywhere: each hit is written as one line to the log ("[analytics] screen <name>", "[analytics] event <category>
// <action> <label> <value>", "[analytics] exception <text>"); with dryRun set the line says so, as the plug-in
// would build the hit and not send it.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public bool dryRun;

    public void LogScreen(string title)
    {
        Hit("screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
    {
        Hit("event " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }

    public void LogException(string exceptionDescription, bool isFatal = false)
    {
        Hit("exception " + exceptionDescription + (isFatal ? " (fatal)" : string.Empty));
    }

    private void Hit(string text)
    {
        Debug.Log("[analytics] " + (dryRun ? "(dry run) " : string.Empty) + text);
    }
}
