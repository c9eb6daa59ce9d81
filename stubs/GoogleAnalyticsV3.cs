// Stand-in for the analytics client: it prints each event instead of sending it.
using UnityEngine;

public class GoogleAnalyticsV3
{
    public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics event: " + category + ", " + action + ", " + label + ", " + value);
    }
}
