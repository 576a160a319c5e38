/*
 * ISDK adapter that sends events through JNI to a native Android bridge class for Facebook. Call
 * picks a bridge method by event name, and Init passes the current Unity activity to the bridge's
 * Init. Back forwards results to Util.CallMethod with the "SDKSystem" target. Every bridge call
 * goes through the single static Java class handle.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using Debugger;
using UnityEngine.Networking;
using LuaFramework;

public class SDK_Facebook : ISDK
{
    /// <summary>
    /// The Java class is looked up once for the type and is shared by all instances, so it needs
    /// the Android runtime.
    /// </summary>
    private static AndroidJavaClass facebook = new AndroidJavaClass("com.dalvarix.facebook.FacebookEvent");
    private void FacebookEvent(string event_)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                facebook.CallStatic("Event", event_);
            }
        }
    }

    private void FacebookInit()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Init is the only bridge call that takes the current activity as an argument. The
                // using blocks release the JNI references afterwards.
                facebook.CallStatic("Init", jo);
            }
        }
    }
    private void logAdClickEvent(string type)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                facebook.CallStatic("logAdClickEvent", type);
            }
        }
    }
    private void logAchieveLevelEvent(string lv)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                facebook.CallStatic("logAchieveLevelEvent", lv);
            }
        }
    }

    /// <summary>
    /// Level and ad-click events need arg[0] to be a string. Other events are sent only when there
    /// are no extra arguments (arg is null or empty).
    /// </summary>
    public void Call(string event_, params object[] arg)
    {
        // A call with no extra parameters reaches this point as an empty array, so it is turned
        // into null and takes the plain-event branch.
        if (arg != null && arg.Length == 0) arg = null;
        if (event_ == "logAchieveLevelEvent" && arg != null)
        {
            // arg[0] must be a string or the cast throws, and any later arguments are ignored.
            // Called with no arguments, "logAchieveLevelEvent" skips this branch and is sent by
            // FacebookEvent as a plain event name.
            this.logAchieveLevelEvent((string)arg[0]);
        }
        else if (event_ == "logAdClickEvent" && arg != null)
        {
            this.logAdClickEvent((string)arg[0]);
        }
        else if (arg == null)
        {
            FacebookEvent(event_);
        }
    }

    public void Back(string event_, params object[] arg)
    {
        // The event name and arguments are passed unchanged to the "SDKSystem" target.
        Util.CallMethod("SDKSystem", event_, arg);
    }

    public void Close()
    {

    }

    public void Init(MonoBehaviour mono)
    {
        FacebookInit();
    }

    public void OnApplicationPause(bool pause)
    {
        
    }

    public void ToInstane(ISDK i)
    {
        
    }

    public string ToName()
    {
        return "Facebook";
    }

    #region Score
    

    public void Start()
    {
        
    }
    #endregion
}
