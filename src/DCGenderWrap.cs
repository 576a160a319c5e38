/// <summary>
/// Exposes the DCGender enum to Lua as a table with UNKNOWN, MALE and FEMALE, in the same way as
/// DCAccountTypeWrap: read-only fields bound between BeginEnum and EndEnum, each getter pushing one
/// value and returning 1.
/// </summary>
public class DCGenderWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Each member is a read-only variable of the enum table, so scripts write DCGender.MALE.
		L.BeginEnum(typeof(DCGender));
		L.RegVar("UNKNOWN", get_UNKNOWN, null);
		L.RegVar("MALE", get_MALE, null);
		L.RegVar("FEMALE", get_FEMALE, null);
		L.EndEnum();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_UNKNOWN(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCGender.UNKNOWN);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MALE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCGender.MALE);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_FEMALE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, DCGender.FEMALE);
		return 1;
	}
}
