// Stand-in for the AppsFlyer attribution SDK: logs each call and keeps every tracked event with its
// values; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    /// <summary>
    /// Kept only by this stub: each trackRichEvent call adds one entry and the class never clears
    /// it.
    /// </summary>
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> trackedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static void setAppsFlyerKey(string key) { Debug.Log("AppsFlyer.setAppsFlyerKey " + key); }
    public static void setAppID(string appId) { Debug.Log("AppsFlyer.setAppID " + appId); }
    public static void init(string devKey, string callbackObject) { Debug.Log("AppsFlyer.init " + devKey + " " + callbackObject); }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        trackedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, string> kv in eventValues) pairs.Add(kv.Key + "=" + kv.Value);
        Debug.Log("AppsFlyer.trackRichEvent " + eventName + " {" + string.Join(", ", pairs) + "}");
    }
}
