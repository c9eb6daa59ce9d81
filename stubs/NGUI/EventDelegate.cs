// Stands in for the NGUI UI library: EventDelegate (lists of callbacks, some one-shot),
// NGUITools.SetActive and Localization.Get.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback callback;
    bool oneShot;

    // A callback already in the list (same target and method) is not added again.
    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        if (!list.Exists(d => d.callback == callback)) list.Add(new EventDelegate { callback = callback, oneShot = oneShot });
    }

    public static void Remove(List<EventDelegate> list, Callback callback)
    {
        list.RemoveAll(d => d.callback == callback);
    }

    // Runs a copy of the list in order; a one-shot entry that ran is then taken out of the list.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d.callback();
            if (d.oneShot) list.Remove(d);
        }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

// No localisation data ships: a key not in the dictionary is its own text.
public static class Localization
{
    public static Dictionary<string, string> dictionary = new Dictionary<string, string>();

    public static string Get(string key)
    {
        string text;
        return dictionary.TryGetValue(key, out text) ? text : key;
    }
}
