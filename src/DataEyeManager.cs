/*
 * Initializes the DCAgent once when this component wakes, passing the app id and LuaFramework's
 * channel.
 */
using UnityEngine;

public class DataEyeManager : MonoBehaviour
{
    bool _started;
    string _app_id = "YOUR_DATAEYE_APP_ID";

    void Awake()
    {
        if (!_started)
        {
            DCAgent.getInstance().initWithAppIdAndChannelId(_app_id, LuaFramework.AppConst.Channel);
            Debug.Log("initWithAppIdAndChannelId");
            _started = true;
        }
    }
}
