/// <summary>
/// Exposes the DCAccountType enum to Lua as a table of five read-only fields. Register opens the
/// enum table on the given LuaState, binds each field name to a getter with no setter, and closes
/// the table; the RegVar calls must sit between BeginEnum and EndEnum. Each getter is a native
/// callback that pushes its one enum value onto the Lua stack and returns 1, the count of values it
/// leaves there.
/// </summary>
public class DCAccountTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Each member is a read-only variable of the enum table, so scripts write DCAccountType.DC_Registered.
		L.BeginEnum(typeof(DCAccountType));
		L.RegVar("DC_Anonymous", get_DC_Anonymous, null);
		L.RegVar("DC_Registered", get_DC_Registered, null);
		L.RegVar("DC_QQ", get_DC_QQ, null);
		L.RegVar("DC_WeiXin", get_DC_WeiXin, null);
		L.RegVar("DC_Type1", get_DC_Type1, null);
		L.EndEnum();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DC_Anonymous(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCAccountType.DC_Anonymous);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DC_Registered(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCAccountType.DC_Registered);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DC_QQ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCAccountType.DC_QQ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DC_WeiXin(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCAccountType.DC_WeiXin);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DC_Type1(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCAccountType.DC_Type1);
		return 1;
	}
}
