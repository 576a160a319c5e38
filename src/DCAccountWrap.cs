/// <summary>
/// Exposes the static DCAccount API to Lua through ToLua. Register builds a Lua class table that
/// maps each Lua name to one of the callbacks below, plus a constructor and a string conversion.
/// Each callback reads its arguments from the Lua stack starting at index 1, checks the argument
/// count and types, and calls the matching DCAccount method. It then returns how many values it
/// pushed back to Lua. Any .NET exception raised while checking or calling is caught and passed to
/// toluaL_exception, so errors surface as Lua errors instead of escaping the native callback.
/// </summary>
public class DCAccountWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the DCAccount class table with System.Object as its base. Every
		// RegFunction below adds to that open table until EndClass closes it, so registrations
		// must stay between these two calls.
		L.BeginClass(typeof(DCAccount), typeof(System.Object));
		L.RegFunction("login", login);
		L.RegFunction("logout", logout);
		L.RegFunction("getAccountId", getAccountId);
		L.RegFunction("setAccountType", setAccountType);
		L.RegFunction("setLevel", setLevel);
		L.RegFunction("setGender", setGender);
		L.RegFunction("setAge", setAge);
		L.RegFunction("setGameServer", setGameServer);
		L.RegFunction("addTag", addTag);
		L.RegFunction("removeTag", removeTag);
		// Lua's DCAccount.New is routed to the constructor wrapper, which accepts no arguments.
		L.RegFunction("New", _CreateDCAccount);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// Constructs a DCAccount only when the Lua call passes zero arguments, pushing it and
	/// returning 1 result. Any argument count above zero raises a Lua error instead.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateDCAccount(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				DCAccount obj = new DCAccount();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DCAccount.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	/// <summary>
	/// Picks an overload by argument count: one string calls the one-parameter login, and two
	/// strings call the two-parameter login. Zero arguments, or three or more, raise a Lua error.
	/// Both valid paths push nothing and return 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int login(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
				DCAccount.login(arg0);
				return 0;
			}
			else if (count == 2)
			{
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
				DCAccount.login(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DCAccount.login");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int logout(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			DCAccount.logout();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getAccountId(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.String o = DCAccount.getAccountId();
			// The account id is pushed as the single return value, which is why the callback
			// returns 1.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setAccountType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject validates that the value at index 1 is a DCAccountType before the cast
			// unboxes it.
			DCAccountType arg0 = (DCAccountType)LuaInterface.ToLua.CheckObject(L, 1, typeof(DCAccountType));
			DCAccount.setAccountType(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber yields a double, and the cast to int truncates toward zero, so a
			// Lua level of 3.9 becomes 3 and -2.5 becomes -2. No range check is made here.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			DCAccount.setLevel(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setGender(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			DCGender arg0 = (DCGender)LuaInterface.ToLua.CheckObject(L, 1, typeof(DCGender));
			DCAccount.setGender(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setAge(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// This uses the same truncation as setLevel, so an age of 30.7 arrives as 30.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			DCAccount.setAge(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setGameServer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			DCAccount.setGameServer(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int addTag(System.IntPtr L)
	{
		try
		{
			// Exactly two arguments are required, and both are read with CheckString in stack
			// order, so the first Lua argument becomes the first parameter.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			DCAccount.addTag(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int removeTag(System.IntPtr L)
	{
		try
		{
			// Mirrors addTag: exactly two arguments, read as strings in the same order and passed
			// to removeTag.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			DCAccount.removeTag(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
