/*
 * Static helpers that Lua scripts call to look up a .NET type by name, fetch the named manager
 * objects held by AppFacade, and hand a byte buffer or string payload to a Lua callback while
 * logging it. Each manager getter is a one-line lookup on AppFacade.Instance. The two callback
 * forwarders differ only in payload type and in whether the log comes before or after the call.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Reflection;
using LuaInterface;

namespace LuaFramework
{
    public static class LuaHelper
    {
        /// <summary>
        /// lua中new unity类型对象到.net类型
        /// </summary>
        /// <param name="classname"></param>
        /// <returns></returns>
        public static Type GetType(string classname)
        {
            // Only the executing assembly is searched, so engine or system types are not found
            // this way. The name must be namespace-qualified, and Assembly.GetType returns null
            // instead of throwing when nothing matches.
            Assembly assb = Assembly.GetExecutingAssembly();
            Type t = null;
            t = assb.GetType(classname); ;
			if(t == null) {
				t = assb.GetType(classname);
			}
            return t;
        } 
        /// <summary>
        /// 面板管理器
        /// </summary>
        public static PanelManager GetPanelManager()
        {
            // The type argument sets the return type and the string names the manager to fetch.
            // Each getter below repeats this pattern with its own key, so a new manager needs both
            // a matching type and key string.
            return AppFacade.Instance.GetManager<PanelManager>("PanelManager");
        }

        public static AvatarManager GetAvatarManager()
        {
            return AppFacade.Instance.GetManager<AvatarManager>("AvatarManager");
        }
        public static PaymentManager GetPaymentManager()
        {
            return AppFacade.Instance.GetManager<PaymentManager>("PaymentManager");
        }
        /// <summary>
        /// 资源管理器
        /// </summary>
        public static ResourceManager GetResManager()
        {
            return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager");
        }

        /// <summary>
        /// 网络管理器
        /// </summary>
        public static NetworkManager GetNetManager()
        {
            return AppFacade.Instance.GetManager<NetworkManager>("NetworkManager");
        }

        public static SoundManager GetSoundManager()
        {
            return AppFacade.Instance.GetManager<SoundManager>("SoundManager");
        }

        public static GameManager GetGameManager()
        {
            return AppFacade.Instance.GetManager<GameManager>("GameManager");
        }

        public static PushManager GetPushManager()
        {
            return AppFacade.Instance.GetManager<PushManager>("PushManager");
        }

        public static SDKManager GetSDKManager()
        {
            return AppFacade.Instance.GetManager<SDKManager>("SDKManager");
        }
        /// <summary>
        /// lua 访问l的C#回调
        /// </summary>
        /// <param name="data"></param>
        /// <param name="func"></param>
        public static void OnCallLuaFunc(LuaByteBuffer data, LuaFunction func)
        {
            // The callback runs first and the log follows, so the log is written even when func is
            // null. Because data.buffer is read for the log, data must not be null.
            if (func != null) func.Call(data);
            Debug.LogWarning("OnCallLuaFunc length:>>" + data.buffer.Length);
        }

        /// <summary>
        /// lua 访问l的C#回调
        /// </summary>
        /// <param name="data"></param>
        /// <param name="func"></param>
        public static void OnJsonCallFunc(string data, LuaFunction func)
        {
            // The payload is logged before the callback runs, and data must not be null because
            // its Length is read.
            Debug.LogWarning("OnJsonCallback data:>>" + data + " lenght:>>" + data.Length);
            if (func != null) func.Call(data);
        }

    }

}
