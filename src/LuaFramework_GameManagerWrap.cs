/// <summary>
/// Exposes LuaFramework.GameManager to Lua through the ToLua binding. Register opens a class table
/// linked to the Manager base type, binds each static callback under a Lua name, adds the __eq and
/// __tostring metamethods and a BaseVersion property, then closes the class. Each callback reads
/// the Lua stack, where index 1 holds the GameManager instance (colon-call syntax) and later
/// indices hold the arguments. It forwards them to the instance method, pushes any result and
/// returns how many values it pushed. An exception inside a callback is caught and handed to
/// toluaL_exception so it surfaces as a Lua error.
/// </summary>
public class LuaFramework_GameManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass must come before any RegFunction or RegVar, and EndClass closes the class;
		// everything registered between the two calls attaches to the GameManager class table.
		L.BeginClass(typeof(LuaFramework.GameManager), typeof(Manager));
		L.RegFunction("SetPatchIgnorePaths", SetPatchIgnorePaths);
		L.RegFunction("CheckExtractResource", CheckExtractResource);
		L.RegFunction("NoNeedUpdate", NoNeedUpdate);
		L.RegFunction("CheckUpdate", CheckUpdate);
		L.RegFunction("AddDetachDic", AddDetachDic);
		L.RegFunction("DownLoadDetachFile", DownLoadDetachFile);
		L.RegFunction("CheckDownLoadDetachFile", CheckDownLoadDetachFile);
		L.RegFunction("RestDownloadState", RestDownloadState);
		L.RegFunction("NeedUpdateSpecific", NeedUpdateSpecific);
		L.RegFunction("GetAllDownloadedSize", GetAllDownloadedSize);
		L.RegFunction("UpdateSpecificPath", UpdateSpecificPath);
		L.RegFunction("WriteTimeVersion", WriteTimeVersion);
		// Lua's == on two wrapped objects goes to op_Equality, and tostring() goes to the
		// library's shared ToString helper.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// BaseVersion becomes a Lua field: reading it calls get_BaseVersion and assigning it calls
		// set_BaseVersion.
		L.RegVar("BaseVersion", get_BaseVersion, set_BaseVersion);
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets this static method be handed to native Lua as a C
	/// function pointer when code is compiled ahead of time.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPatchIgnorePaths(System.IntPtr L)
	{
		try
		{
			// The count includes the instance at index 1, so 2 means self plus one string array;
			// any other count throws and ends in the catch below.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			obj.SetPatchIgnorePaths(arg0);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CheckExtractResource(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			// The Lua function at index 2 is wrapped as a LuaFunction object and passed to the
			// instance as its callback argument.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.CheckExtractResource(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int NoNeedUpdate(System.IntPtr L)
	{
		try
		{
			// Three slots means the instance plus two strings.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			bool o = obj.NoNeedUpdate(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Returning 1 matches the single boolean pushed just above.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CheckUpdate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.CheckUpdate(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddDetachDic(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Index 3 must be a Lua value that CheckStringArray can turn into string[], otherwise
			// it throws.
			string[] arg1 = LuaInterface.ToLua.CheckStringArray(L, 3);
			obj.AddDetachDic(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DownLoadDetachFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			obj.DownLoadDetachFile(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CheckDownLoadDetachFile(System.IntPtr L)
	{
		try
		{
			// Two C# overloads share this Lua name and both take two stack slots, so the argument
			// count alone cannot choose one; the type at index 2 decides.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// A string at index 2 selects the overload that returns bool, and that bool is pushed
			// as the one result.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<string>(L, 2))
			{
				LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
				string arg0 = LuaInterface.ToLua.ToString(L, 2);
				bool o = obj.CheckDownLoadDetachFile(arg0);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<LuaInterface.LuaFunction>(L, 2))
			{
				// A Lua function at index 2 selects the overload with no result, so nothing is
				// pushed and 0 is returned; for example obj:CheckDownLoadDetachFile(function()
				// end) takes this branch.
				LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
				LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.ToLuaFunction(L, 2);
				obj.CheckDownLoadDetachFile(arg0);
				return 0;
			}

			// Any other call shape, such as a number at index 2 or three arguments, falls through
			// to here and raises a Lua error that names the method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.GameManager.CheckDownLoadDetachFile");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RestDownloadState(System.IntPtr L)
	{
		try
		{
			// Only the instance is expected, so a call with extra arguments throws.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			obj.RestDownloadState();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int NeedUpdateSpecific(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool o = obj.NeedUpdateSpecific(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetAllDownloadedSize(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The double result is pushed with lua_pushnumber, so Lua receives a plain number.
			double o = obj.GetAllDownloadedSize(arg0);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateSpecificPath(System.IntPtr L)
	{
		try
		{
			// Self, a string and a Lua function are required in that order; the function reaches
			// the instance as its callback argument.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			obj.UpdateSpecificPath(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int WriteTimeVersion(System.IntPtr L)
	{
		try
		{
			// Both the second and third stack slots must be strings.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.WriteTimeVersion(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check here; both values are cast to UnityEngine.Object so the
			// comparison on the next line uses Unity's == operator rather than plain reference
			// equality.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_BaseVersion(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever instance was read, possibly
		// still null, to toluaL_exception with the nil-index message.
		object o = null;

		try
		{
			// Property accessors read the instance with ToObject rather than CheckObject, so a
			// value of the wrong type fails at the cast on the next line and is handled by the
			// catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)o;
			string ret = obj.BaseVersion;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index BaseVersion on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_BaseVersion(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)o;
			// The new value is read from index 2 with CheckString, so a value that is not a string
			// throws before the property is touched.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.BaseVersion = arg0;
			// A setter leaves no results for Lua, so it returns 0.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index BaseVersion on a nil value");
		}
	}
}
