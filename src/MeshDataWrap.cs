/*
 * Exposes MeshData to Lua: Register declares the class, its constructors, its methods and the
 * mapping, tris and facenorms fields. Each callback converts Lua stack values to C# arguments,
 * calls MeshData, and returns the count of values it pushed back. The constructor and
 * RecalculateVertrices pick an overload from the argument count given by lua_gettop, while the
 * other methods demand an exact count. Apply returns its IEnumerator to Lua without stepping it
 * here. Exceptions are caught in each callback and raised as Lua errors.
 */
using System;
using LuaInterface;

public class MeshDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MeshData), typeof(object), (string)null);
		L.RegFunction("ModifyVerticesRoundQueue", new LuaCSFunction(ModifyVerticesRoundQueue));
		L.RegFunction("ModifyVerticesRound", new LuaCSFunction(ModifyVerticesRound));
		L.RegFunction("RecalculateVertrices", new LuaCSFunction(RecalculateVertrices));
		L.RegFunction("ApplyUpdate", new LuaCSFunction(ApplyUpdate));
		L.RegFunction("BuildNormalMapping", new LuaCSFunction(BuildNormalMapping));
		L.RegFunction("RecalculateNormals", new LuaCSFunction(RecalculateNormals));
		L.RegFunction("Apply", new LuaCSFunction(Apply));
		L.RegFunction("New", new LuaCSFunction(_CreateMeshData));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("mapping", new LuaCSFunction(get_mapping), new LuaCSFunction(set_mapping));
		L.RegVar("tris", new LuaCSFunction(get_tris), new LuaCSFunction(set_tris));
		L.RegVar("facenorms", new LuaCSFunction(get_facenorms), new LuaCSFunction(set_facenorms));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMeshData(IntPtr L)
	{
		try
		{
			// The argument count picks the constructor: one value must be a Mesh, and three must
			// be a Vector2 array, an integer and a callback taking a Mesh. A count of 0, 2 or more
			// than 3 reaches the Lua error below.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				UnityEngine.Mesh mesh = (UnityEngine.Mesh)ToLua.CheckObject(L, 1, typeof(UnityEngine.Mesh));
				MeshData obj = new MeshData(mesh);
				ToLua.PushObject(L, obj);
				return 1;
			}
			if (num == 3)
			{
				UnityEngine.Vector2[] a = ToLua.CheckStructArray<UnityEngine.Vector2>(L, 1);
				// The int cast truncates toward zero, so 3.9 becomes 3.
				int a2 = (int)LuaDLL.luaL_checknumber(L, 2);
				// The Lua function is wrapped as an Action<Mesh> delegate, which MeshData receives
				// as its third constructor argument.
				Action<UnityEngine.Mesh> arg = (Action<UnityEngine.Mesh>)(object)ToLua.CheckDelegate<Action<UnityEngine.Mesh>>(L, 3);
				MeshData obj2 = new MeshData(a, a2, arg);
				ToLua.PushObject(L, obj2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MeshData.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ModifyVerticesRoundQueue(IntPtr L)
	{
		try
		{
			// Three slots: the MeshData receiver and two numbers, each narrowed from double to
			// float before the call.
			ToLua.CheckArgsCount(L, 3);
			MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
			float a = (float)LuaDLL.luaL_checknumber(L, 2);
			float b = (float)LuaDLL.luaL_checknumber(L, 3);
			meshData.ModifyVerticesRoundQueue(a, b);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ModifyVerticesRound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
			float a = (float)LuaDLL.luaL_checknumber(L, 2);
			float b = (float)LuaDLL.luaL_checknumber(L, 3);
			meshData.ModifyVerticesRound(a, b);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RecalculateVertrices(IntPtr L)
	{
		try
		{
			// As with the constructor, the count chooses the overload: the receiver alone calls
			// the parameterless version, and the receiver plus width and height calls the sized
			// one. Two arguments are rejected.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
				meshData.RecalculateVertrices();
				return 0;
			}
			if (num == 3)
			{
				MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
				float width = (float)LuaDLL.luaL_checknumber(L, 2);
				float height = (float)LuaDLL.luaL_checknumber(L, 3);
				meshData.RecalculateVertrices(width, height);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MeshData.RecalculateVertrices");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ApplyUpdate(IntPtr L)
	{
		try
		{
			// ApplyUpdate, RecalculateNormals and Apply take only the receiver, so any extra
			// argument fails the count check.
			ToLua.CheckArgsCount(L, 1);
			MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
			meshData.ApplyUpdate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BuildNormalMapping(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
			UnityEngine.Mesh mesh = (UnityEngine.Mesh)ToLua.CheckObject(L, 2, typeof(UnityEngine.Mesh));
			// Slot 3 must be a Lua boolean; it is passed on as eulerTriangles.
			bool eulerTriangles = LuaDLL.luaL_checkboolean(L, 3);
			meshData.BuildNormalMapping(mesh, eulerTriangles);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RecalculateNormals(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
			meshData.RecalculateNormals();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Apply(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MeshData meshData = (MeshData)ToLua.CheckObject<MeshData>(L, 1);
			// The enumerator is pushed as the single result, and nothing in this callback advances
			// it.
			System.Collections.IEnumerator v = meshData.Apply();
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mapping(IntPtr L)
	{
		object o = null;
		try
		{
			// ToObject does no type check, so a receiver of another type fails at the cast and a
			// nil receiver fails on the field read. Both land in the catch, which receives o and
			// the nil-index message.
			o = ToLua.ToObject(L, 1);
			MeshData meshData = (MeshData)o;
			MeshData.NormMap[] mapping = meshData.mapping;
			ToLua.Push(L, mapping);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mapping on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tris(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshData meshData = (MeshData)o;
			int[] tris = meshData.tris;
			ToLua.Push(L, tris);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tris on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_facenorms(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshData meshData = (MeshData)o;
			UnityEngine.Vector3[] facenorms = meshData.facenorms;
			ToLua.Push(L, facenorms);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index facenorms on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mapping(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshData meshData = (MeshData)o;
			// Each setter validates slot 2 with the converter that matches the element type: an
			// object array for NormMap, a number array for tris and a struct array for the Vector3
			// facenorms. A mismatch raises an error before the field is assigned.
			MeshData.NormMap[] mapping = ToLua.CheckObjectArray<MeshData.NormMap>(L, 2);
			meshData.mapping = mapping;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mapping on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tris(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshData meshData = (MeshData)o;
			// Each Lua number in the table is converted to int to build the triangle index array.
			int[] tris = ToLua.CheckNumberArray<int>(L, 2);
			meshData.tris = tris;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tris on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_facenorms(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			MeshData meshData = (MeshData)o;
			UnityEngine.Vector3[] facenorms = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
			meshData.facenorms = facenorms;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index facenorms on a nil value");
		}
	}
}
