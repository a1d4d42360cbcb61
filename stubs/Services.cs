// Stand-ins for outside services: AppsFlyer's analytics (prints each event), the native dialog
// plug-in NativeDialogs (prints the dialog; the user presses its first button) and the AdMob banner
// on the "AdMob" object (prints when it is hidden).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        List<string> values = new List<string>();
        foreach (var pair in eventValues)
        {
            values.Add(pair.Key + "=" + pair.Value);
        }
        Console.WriteLine("[AppsFlyer] " + eventName + " {" + string.Join(", ", values) + "}");
    }
}

public class NativeDialogs
{
    public static readonly NativeDialogs Instance = new NativeDialogs();

    public void ShowMessageBox(string title, string message, string[] buttons, bool cancelable, Action<string> callback)
    {
        Console.WriteLine("[dialog] " + title + (title.Length > 0 ? ": " : "") + message + " [" + string.Join("] [", buttons) + "]");
        callback(buttons[0]);
    }
}

public class AdMobBanner : MonoBehaviour
{
    bool shown = true;

    public void HideBanner()
    {
        if (shown)
        {
            shown = false;
            Console.WriteLine("[ad] banner hidden");
        }
    }
}
