/*
 * Holds a set of SDK objects and forwards work to them. InitSdk adds three SDK types, passing this
 * component to each, then starts them. Call sends an event to the whole set, and CallSingle sends
 * it to one SDK found by name. Unity's pause and destroy messages are passed on, with Close before
 * the set is cleared.
 */
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Holds the SDKs and hands scripts' calls and the app's pause on to them.
    /// </summary>
    public class SDKManager : Manager
    {
        private SDKInstance sdks = new SDKInstance();

        public void InitSdk()
        {
            sdks.Add<SDK_AppsFlyer>(this);
            sdks.Add<SDK_Facebook>(this);
            sdks.Add<SDK_IronSource>(this);
            sdks.Excute(sdk => sdk.Start());
        }

        public ISDK Get(string name)
        {
            return sdks.Get(name);
        }

        public void Call(string event_, params object[] arg)
        {
            sdks.Excute(sdk => sdk.Call(event_, arg));
        }

        public void CallSingle(string name, string event_, params object[] arg)
        {
            // An unknown name is ignored without error.
            ISDK sdk = sdks.Get(name);
            if (sdk != null)
            {
                sdk.Call(event_, arg);
            }
        }

        void OnApplicationPause(bool pause)
        {
            sdks.Excute(sdk => sdk.OnApplicationPause(pause));
        }

        void OnDestroy()
        {
            sdks.Excute(sdk => sdk.Close());
            sdks.Clear();
        }
    }
}
