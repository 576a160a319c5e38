/// <summary>
/// Binds the static LuaHelper to Lua; every function is called with a dot, with no self.
/// </summary>
public class LuaFramework_LuaHelperWrap
{
	/// <summary>
	/// Builds the Lua-side table for LuaHelper; Lua code reaches each function below only through
	/// the name given to it here, so a C# method left out of this list cannot be called from Lua.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table that the RegFunction calls fill, and EndClass closes
		// it, so every registration must sit between the two calls.
		L.BeginClass(typeof(global::LuaFramework.LuaHelper), null, null);
		L.RegFunction("GetType", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetType));
		L.RegFunction("GetPanelManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetPanelManager));
		L.RegFunction("GetAvatarManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetAvatarManager));
		L.RegFunction("GetPaymentManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetPaymentManager));
		// The Lua name is shorter than the type it returns: GetResManager gives the
		// ResourceManager, and GetNetManager below gives the NetworkManager.
		L.RegFunction("GetResManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetResManager));
		L.RegFunction("GetNetManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetNetManager));
		L.RegFunction("GetSoundManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetSoundManager));
		L.RegFunction("GetGameManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetGameManager));
		L.RegFunction("GetPushManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetPushManager));
		L.RegFunction("GetSDKManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetSDKManager));
		// OnCallLuaFunc and OnJsonCallFunc take a callback and return nothing to Lua, unlike the
		// getters above, which each return one value.
		L.RegFunction("OnCallLuaFunc", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.OnCallLuaFunc));
		L.RegFunction("OnJsonCallFunc", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.OnJsonCallFunc));
		L.EndClass();
	}
	
	/// <summary>
	/// The attribute marks the method as a native callback, so it can be handed to the Lua runtime
	/// as a function pointer where code is compiled ahead of time; each wrapper takes the raw state
	/// pointer and answers with how many values it pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetType(System.IntPtr L)
	{
		// Every wrapper runs inside a try, since a C# exception must not unwind through the native
		// Lua call; the catch turns it into a Lua error instead.
		try
		{
			// Exactly one argument is required: LuaHelper.GetType("X") passes, while a call with
			// none or two raises a Lua error before LuaHelper is reached.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Type o = global::LuaFramework.LuaHelper.GetType(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			// Returning 1 tells Lua that one value, the pushed Type, is the call's result.
			return 1;
		}
		catch (System.Exception e)
		{
			// The exception becomes a Lua error at the call site, so a script can catch it with
			// pcall.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPanelManager(System.IntPtr L)
	{
		try
		{
			// A count of 0 means a colon call fails: LuaHelper:GetPanelManager() passes the table
			// as a first argument, one more than allowed.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.PanelManager o = global::LuaFramework.LuaHelper.GetPanelManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAvatarManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.AvatarManager o = global::LuaFramework.LuaHelper.GetAvatarManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPaymentManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.PaymentManager o = global::LuaFramework.LuaHelper.GetPaymentManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetResManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.ResourceManager o = global::LuaFramework.LuaHelper.GetResManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetNetManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.NetworkManager o = global::LuaFramework.LuaHelper.GetNetManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSoundManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.SoundManager o = global::LuaFramework.LuaHelper.GetSoundManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetGameManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.GameManager o = global::LuaFramework.LuaHelper.GetGameManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPushManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.PushManager o = global::LuaFramework.LuaHelper.GetPushManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSDKManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.SDKManager o = global::LuaFramework.LuaHelper.GetSDKManager();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnCallLuaFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The Lua string's bytes become the buffer handed back to the function.
			LuaInterface.LuaByteBuffer arg0 = new LuaInterface.LuaByteBuffer(LuaInterface.ToLua.CheckByteBuffer(L, 1));
			// Index 2 must be a Lua function; the handle made here lets C# call it later, after
			// this wrapper has returned.
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			global::LuaFramework.LuaHelper.OnCallLuaFunc(arg0, arg1);
			// Returning 0 means the Lua call yields no values.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnJsonCallFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Here the first argument is read as text, unlike OnCallLuaFunc, which takes the same
			// Lua string position as raw bytes.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			global::LuaFramework.LuaHelper.OnJsonCallFunc(arg0, arg1);
			// No results are pushed, as in OnCallLuaFunc.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
