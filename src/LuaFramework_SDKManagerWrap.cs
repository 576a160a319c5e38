/// <summary>
/// Exposes LuaFramework.SDKManager to Lua by registering static wrapper functions under the class's
/// Lua name. Each wrapper reads the instance from stack slot 1, converts the remaining Lua
/// arguments, calls the matching C# method, and returns the count of results it pushed. Any C#
/// exception is caught and handed to toluaL_exception so it surfaces as a Lua error. Register must
/// run on a LuaState before Lua code uses these functions.
/// </summary>
public class LuaFramework_SDKManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing Manager as the base type makes Lua treat SDKManager as a subclass of the Manager
		// binding; every RegFunction between BeginClass and EndClass lands in this class table.
		L.BeginClass(typeof(global::LuaFramework.SDKManager), typeof(global::Manager), null);
		L.RegFunction("InitSdk", new LuaInterface.LuaCSFunction(LuaFramework_SDKManagerWrap.InitSdk));
		L.RegFunction("Get", new LuaInterface.LuaCSFunction(LuaFramework_SDKManagerWrap.Get));
		L.RegFunction("Call", new LuaInterface.LuaCSFunction(LuaFramework_SDKManagerWrap.Call));
		L.RegFunction("CallSingle", new LuaInterface.LuaCSFunction(LuaFramework_SDKManagerWrap.CallSingle));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(LuaFramework_SDKManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitSdk(System.IntPtr L)
	{
		try
		{
			// Exactly one argument, the instance, so Lua must call this as mgr:InitSdk(); nothing
			// is pushed, hence the 0 result count.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			global::LuaFramework.SDKManager obj = (global::LuaFramework.SDKManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SDKManager>(L, 1);
			obj.InitSdk();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Get(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			global::LuaFramework.SDKManager obj = (global::LuaFramework.SDKManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SDKManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			global::ISDK o = obj.Get(arg0);
			// The ISDK result is the single value left on the Lua stack, which is why the function
			// returns 1.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Call(System.IntPtr L)
	{
		try
		{
			// No fixed argument check here because Call is variadic: the stack top is the total
			// argument count, including the instance and the name.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			global::LuaFramework.SDKManager obj = (global::LuaFramework.SDKManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SDKManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Everything after the instance and the name is collected as params; for
			// mgr:Call("pay", 5, "x") the count is 4, so two values are read starting at slot 3.
			object[] objs1 = LuaInterface.ToLua.ToParamsObject(L, 3, count - 2);
			obj.Call(arg0, objs1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CallSingle(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			global::LuaFramework.SDKManager obj = (global::LuaFramework.SDKManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SDKManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			// One more fixed string than Call, so the extra values start at slot 4 and number
			// count - 3; a call with only the three fixed arguments gives a count of zero.
			object[] objs2 = LuaInterface.ToLua.ToParamsObject(L, 4, count - 3);
			obj.CallSingle(arg0, arg1, objs2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal
			// to null, not only to itself.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
