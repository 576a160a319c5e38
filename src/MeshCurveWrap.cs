/*
 * Exposes MeshCurve to Lua: Register declares the class with a no-argument New constructor, the
 * AddPoint and Get methods, a tostring handler, and read-write first and last fields. Each
 * callback reads its arguments from the Lua stack, calls the matching MeshCurve member, pushes any
 * result and returns how many values it pushed. C# exceptions are caught inside every callback and
 * turned into Lua errors so they never cross the native boundary.
 */
using System;
using LuaInterface;

public class MeshCurveWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass so it
		// attaches to the MeshCurve table, whose base is object.
		L.BeginClass(typeof(MeshCurve), typeof(object), (string)null);
		L.RegFunction("AddPoint", new LuaCSFunction(AddPoint));
		L.RegFunction("Get", new LuaCSFunction(Get));
		L.RegFunction("New", new LuaCSFunction(_CreateMeshCurve));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("first", new LuaCSFunction(get_first), new LuaCSFunction(set_first));
		L.RegVar("last", new LuaCSFunction(get_last), new LuaCSFunction(set_last));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMeshCurve(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only an empty argument list is accepted; MeshCurve.New(x) with any argument falls
			// through to the Lua error below.
			if (num == 0)
			{
				MeshCurve obj = new MeshCurve();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MeshCurve.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPoint(IntPtr L)
	{
		try
		{
			// Five stack slots: the curve itself as the colon-call receiver, then three Vector2
			// values and a number.
			ToLua.CheckArgsCount(L, 5);
			MeshCurve meshCurve = (MeshCurve)ToLua.CheckObject<MeshCurve>(L, 1);
			UnityEngine.Vector2 a = ToLua.ToVector2(L, 2);
			UnityEngine.Vector2 a2 = ToLua.ToVector2(L, 3);
			UnityEngine.Vector2 a3 = ToLua.ToVector2(L, 4);
			// The int cast truncates toward zero, so a Lua value of 2.7 reaches AddPoint as 2.
			int b = (int)LuaDLL.luaL_checknumber(L, 5);
			meshCurve.AddPoint(a, a2, a3, b);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MeshCurve meshCurve = (MeshCurve)ToLua.CheckObject<MeshCurve>(L, 1);
			float t = (float)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector2 v = meshCurve.Get(t);
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_first(IntPtr L)
	{
		// o is declared outside the try so the catch can hand over whatever was read from slot 1,
		// which is null when the receiver is nil, together with the nil-index message.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshCurve meshCurve = (MeshCurve)o;
			MeshCurve.s_points first = meshCurve.first;
			ToLua.PushValue(L, first);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index first on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_last(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshCurve meshCurve = (MeshCurve)o;
			MeshCurve.s_points last = meshCurve.last;
			ToLua.PushValue(L, last);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index last on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_first(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshCurve meshCurve = (MeshCurve)o;
			MeshCurve.s_points first = StackTraits<MeshCurve.s_points>.Check(L, 2);
			meshCurve.first = first;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index first on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_last(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshCurve meshCurve = (MeshCurve)o;
			MeshCurve.s_points last = StackTraits<MeshCurve.s_points>.Check(L, 2);
			meshCurve.last = last;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index last on a nil value");
		}
	}
}
