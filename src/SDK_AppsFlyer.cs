/*
 * ISDK adapter that forwards named events to the AppsFlyer tracker. Call turns its arguments into
 * key/value pairs and sends them as a rich event. Init sets the keys and starts tracking, and the
 * remaining members do nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Runtime.CompilerServices;
using Debugger;
using UnityEngine.Networking;
using LuaFramework;

public class SDK_AppsFlyer : ISDK
{
    public SDK_AppsFlyer()
    {

    }

    public void Back(string event_, params object[] arg)
    {

    }

    public void Call(string event_, params object[] arg)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();

        if (arg != null)
        {
            // Arguments are read in pairs, so ("level", 3, "coin") becomes
            // {"level":"3","coin":""}. A repeated key makes Dictionary.Add throw, and so does a
            // null element through ToString.
            for (int i = 0; i < arg.Length; i += 2)
            {
                string key = arg[i].ToString();
                string val = i + 1 < arg.Length ? arg[i + 1].ToString() : string.Empty;

                dictionary.Add(key, val);
            }
        }

        AppsFlyer.trackRichEvent(event_, dictionary);
    }

    public void Close()
    {

    }

    public void Init(MonoBehaviour mono)
    {
        //初始化
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
    }

    public void OnApplicationPause(bool pause)
    {

    }

    public void ToInstane(ISDK i)
    {
    }

    public string ToName()
    {
        // Splitting "SDK_AppsFlyer" on '_' gives "AppsFlyer", which becomes the registry key in
        // SDKInstance.
        return typeof(SDK_AppsFlyer).Name.Split('_')[1];
    }

    #region Score


    public void Start()
    {

    }
    #endregion
}
