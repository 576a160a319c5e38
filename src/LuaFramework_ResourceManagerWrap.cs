/*
 * Exposes LuaFramework.ResourceManager to Lua by building a class table whose base type is
 * Manager. The table maps each Lua name to a static callback and adds the __eq and __tostring
 * metamethods and a cur_scene property. Every callback reads the manager from stack slot 1, which
 * is the receiver of a Lua colon call such as rm:LoadAudio(...), and converts the remaining slots
 * into C# values. It then calls the matching manager method, pushes any return value and returns
 * the count of values pushed. Each callback wraps its body in a try, so a failed argument check or
 * a thrown exception becomes a Lua error rather than crossing the native boundary. Register must
 * run on a LuaState before Lua code can reach these names.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no fields; all state lives in the ResourceManager instance passed in from Lua on each
/// call.
/// </summary>
public class LuaFramework_ResourceManagerWrap
{
	/// <summary>
	/// Everything registered between BeginClass and EndClass is attached to one class table, so the
	/// RegFunction and RegVar calls must stay between that pair; registering after EndClass would
	/// target whatever table is open at that point.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.ResourceManager), typeof(Manager));
		L.RegFunction("GetConfusePath", new LuaCSFunction(LuaFramework_ResourceManagerWrap.GetConfusePath));
		L.RegFunction("Initialize", new LuaCSFunction(LuaFramework_ResourceManagerWrap.Initialize));
		L.RegFunction("LoadPrefab", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadPrefab));
		L.RegFunction("LoadOthers", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadOthers));
		L.RegFunction("LoadTexture", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadTexture));
		L.RegFunction("GetCacheCount", new LuaCSFunction(LuaFramework_ResourceManagerWrap.GetCacheCount));
		L.RegFunction("AddPrefabChild", new LuaCSFunction(LuaFramework_ResourceManagerWrap.AddPrefabChild));
		L.RegFunction("ClearAllCache", new LuaCSFunction(LuaFramework_ResourceManagerWrap.ClearAllCache));
		L.RegFunction("CollectObject", new LuaCSFunction(LuaFramework_ResourceManagerWrap.CollectObject));
		L.RegFunction("CollectAllchild", new LuaCSFunction(LuaFramework_ResourceManagerWrap.CollectAllchild));
		L.RegFunction("RemoveAllchild", new LuaCSFunction(LuaFramework_ResourceManagerWrap.RemoveAllchild));
		L.RegFunction("AddButton", new LuaCSFunction(LuaFramework_ResourceManagerWrap.AddButton));
		L.RegFunction("SetImgAlpha", new LuaCSFunction(LuaFramework_ResourceManagerWrap.SetImgAlpha));
		L.RegFunction("SetImgGray", new LuaCSFunction(LuaFramework_ResourceManagerWrap.SetImgGray));
		L.RegFunction("GetChildRect", new LuaCSFunction(LuaFramework_ResourceManagerWrap.GetChildRect));
		L.RegFunction("CreateUIObject", new LuaCSFunction(LuaFramework_ResourceManagerWrap.CreateUIObject));
		L.RegFunction("ChangeRectParent", new LuaCSFunction(LuaFramework_ResourceManagerWrap.ChangeRectParent));
		L.RegFunction("LoadAudio", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadAudio));
		L.RegFunction("LoadSceneBundle", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadSceneBundle));
		L.RegFunction("LoadSceneAsync", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadSceneAsync));
		L.RegFunction("LoadSceneSync", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadSceneSync));
		L.RegFunction("LoadGoFromBundle", new LuaCSFunction(LuaFramework_ResourceManagerWrap.LoadGoFromBundle));
		L.RegFunction("UnloadAllBundle", new LuaCSFunction(LuaFramework_ResourceManagerWrap.UnloadAllBundle));
		L.RegFunction("UnloadAssetBundle", new LuaCSFunction(LuaFramework_ResourceManagerWrap.UnloadAssetBundle));
		// Lua runs __eq only when both operands are userdata, and op_Equality then compares them
		// as UnityEngine.Object.
		L.RegFunction("__eq", new LuaCSFunction(LuaFramework_ResourceManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Registers cur_scene with both a getter and a setter, so Lua can read it as rm.cur_scene
		// and assign it as rm.cur_scene = name.
		L.RegVar("cur_scene", new LuaCSFunction(LuaFramework_ResourceManagerWrap.get_cur_scene), new LuaCSFunction(LuaFramework_ResourceManagerWrap.set_cur_scene));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as one native Lua code can call back into when code is
	/// compiled ahead of time, which is required for a static LuaCSFunction.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetConfusePath(IntPtr L)
	{
		// Holds the number of values pushed onto the Lua stack, or the value returned by the error
		// helper when the call fails.
		int result;
		try
		{
			// Exactly two slots are expected: the manager receiver and the asset path. Any other
			// count throws, and the catch block reports it.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string assetPath = ToLua.CheckString(L, 2);
			string confusePath = resourceManager.GetConfusePath(assetPath);
			// The converted path goes back to Lua as one string, so the callback reports one
			// result.
			LuaDLL.lua_pushstring(L, confusePath);
			result = 1;
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error and returns that helper's value as this
			// callback's result. The same pattern closes every callback below.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Initialize(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string manifestName = ToLua.CheckString(L, 2);
			// CheckDelegate turns the Lua function in slot 3 into a C# Action. Initialize returns
			// nothing to Lua, so any completion signal has to come through that delegate.
			Action initOK = (Action)ToLua.CheckDelegate<Action>(L, 3);
			resourceManager.Initialize(manifestName, initOK);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadPrefab(IntPtr L)
	{
		int result;
		try
		{
			// LoadPrefab has several C# overloads, and Lua cannot pick one, so this callback
			// dispatches on the argument count and the type in the last slot. Example:
			// rm:LoadPrefab("ui", function(objs) end) has count 3 and a Lua function in slot 3, so
			// the first branch runs.
			int num = LuaDLL.lua_gettop(L);
			// The LuaFunction test comes before the Action<Object[]> test for the same count. A
			// plain Lua function is therefore routed to the LuaFunction overload, and the delegate
			// branch handles only values that fail the first test.
			if (num == 3 && TypeChecker.CheckTypes<LuaFunction>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName = ToLua.CheckString(L, 2);
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				resourceManager.LoadPrefab(abName, func);
				result = 0;
			}
			else if (num == 3 && TypeChecker.CheckTypes<Action<UnityEngine.Object[]>>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager2 = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName2 = ToLua.CheckString(L, 2);
				// ToObject is a plain conversion with no further check; it relies on the
				// CheckTypes test in the condition above to guarantee the slot's type.
				Action<UnityEngine.Object[]> func2 = (Action<UnityEngine.Object[]>) ToLua.ToObject(L, 3);
				resourceManager2.LoadPrefab(abName2, func2);
				result = 0;
			}
			else if (num == 4 && TypeChecker.CheckTypes<LuaFunction>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager3 = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName3 = ToLua.CheckString(L, 2);
				// Slot 3 must convert to a string array, for example a Lua table {"a", "b"};
				// otherwise CheckStringArray throws and the catch turns it into a Lua error.
				string[] assetNames = ToLua.CheckStringArray(L, 3);
				LuaFunction func3 = ToLua.ToLuaFunction(L, 4);
				resourceManager3.LoadPrefab(abName3, assetNames, func3);
				result = 0;
			}
			else if (num == 4 && TypeChecker.CheckTypes<Action<UnityEngine.Object[]>>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager4 = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName4 = ToLua.CheckString(L, 2);
				string[] assetNames2 = ToLua.CheckStringArray(L, 3);
				Action<UnityEngine.Object[]> func4 = (Action<UnityEngine.Object[]>) ToLua.ToObject(L, 4);
				resourceManager4.LoadPrefab(abName4, assetNames2, func4);
				result = 0;
			}
			else if (num == 5)
			{
				LuaFramework.ResourceManager resourceManager5 = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName5 = ToLua.CheckString(L, 2);
				string[] assetNames3 = ToLua.CheckStringArray(L, 3);
				Action<UnityEngine.Object[]> func5 = (Action<UnityEngine.Object[]>)ToLua.CheckDelegate<Action<UnityEngine.Object[]>>(L, 4);
				LuaFunction finish = ToLua.CheckLuaFunction(L, 5);
				resourceManager5.LoadPrefab(abName5, assetNames3, func5, finish);
				result = 0;
			}
			else
			{
				// No branch matched, for example two arguments or a fourth slot of the wrong type.
				// The call ends with a Lua error naming the method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadPrefab");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadOthers(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 5);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string abName = ToLua.CheckString(L, 2);
			string typeName = ToLua.CheckString(L, 3);
			string[] assetNames = ToLua.CheckStringArray(L, 4);
			Action<UnityEngine.Object[]> func = (Action<UnityEngine.Object[]>)ToLua.CheckDelegate<Action<UnityEngine.Object[]>>(L, 5);
			resourceManager.LoadOthers(abName, typeName, assetNames, func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadTexture(IntPtr L)
	{
		int result;
		try
		{
			// Unlike LoadPrefab, LoadTexture is chosen by argument count alone. Count 3 means
			// bundle name plus callback, count 4 adds an asset-name array, and count 5 adds a
			// type-name string before the array.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName = ToLua.CheckString(L, 2);
				// The 3- and 4-argument forms take a raw LuaFunction, while the 5-argument form
				// takes an Action delegate; a Lua caller must match that shape for the count it
				// uses.
				LuaFunction func = ToLua.CheckLuaFunction(L, 3);
				resourceManager.LoadTexture(abName, func);
				result = 0;
			}
			else if (num == 4)
			{
				LuaFramework.ResourceManager resourceManager2 = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName2 = ToLua.CheckString(L, 2);
				string[] assetNames = ToLua.CheckStringArray(L, 3);
				LuaFunction func2 = ToLua.CheckLuaFunction(L, 4);
				resourceManager2.LoadTexture(abName2, assetNames, func2);
				result = 0;
			}
			else if (num == 5)
			{
				LuaFramework.ResourceManager resourceManager3 = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string abName3 = ToLua.CheckString(L, 2);
				string typeName = ToLua.CheckString(L, 3);
				string[] assetNames2 = ToLua.CheckStringArray(L, 4);
				Action<UnityEngine.Object[]> func3 = (Action<UnityEngine.Object[]>)ToLua.CheckDelegate<Action<UnityEngine.Object[]>>(L, 5);
				resourceManager3.LoadTexture(abName3, typeName, assetNames2, func3);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadTexture");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCacheCount(IntPtr L)
	{
		int result;
		try
		{
			// Only the receiver is expected; an extra argument throws rather than being ignored.
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			int cacheCount = resourceManager.GetCacheCount();
			// The count is pushed as a Lua integer, the single result of this call.
			LuaDLL.lua_pushinteger(L, cacheCount);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPrefabChild(IntPtr L)
	{
		int result;
		try
		{
			// Count 3 passes parent and child GameObjects. Count 4 adds a boolean in slot 4 that
			// the manager receives as bCount.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				GameObject parentGo = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				GameObject objGo = (GameObject)ToLua.CheckObject(L, 3, typeof(GameObject));
				RectTransform rt = resourceManager.AddPrefabChild(parentGo, objGo);
				// The returned RectTransform is pushed through PushSealed, because that type is
				// sealed and needs no runtime type lookup.
				ToLua.PushSealed<RectTransform>(L, rt);
				result = 1;
			}
			else if (num == 4)
			{
				LuaFramework.ResourceManager resourceManager2 = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				GameObject parentGo2 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				GameObject objGo2 = (GameObject)ToLua.CheckObject(L, 3, typeof(GameObject));
				// luaL_checkboolean requires slot 4 to hold a Lua boolean value.
				bool bCount = LuaDLL.luaL_checkboolean(L, 4);
				RectTransform result2 = resourceManager2.AddPrefabChild(parentGo2, objGo2, bCount);
				ToLua.PushSealed<RectTransform>(L, result2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.AddPrefabChild");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearAllCache(IntPtr L)
	{
		int result;
		try
		{
			// ClearAllCache takes no arguments besides the receiver and pushes nothing back.
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			resourceManager.ClearAllCache();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CollectObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			// Slot 2 must hold a GameObject; CheckObject raises a Lua-side error for any other
			// type.
			GameObject objGo = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			resourceManager.CollectObject(objGo);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CollectAllchild(IntPtr L)
	{
		int result;
		try
		{
			// CollectAllchild and RemoveAllchild share the same shape: the receiver plus one
			// GameObject whose children the manager processes, with no return value.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			GameObject go = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			resourceManager.CollectAllchild(go);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAllchild(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			GameObject go = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			resourceManager.RemoveAllchild(go);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddButton(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			GameObject go = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			Button o = resourceManager.AddButton(go);
			// The cast selects the UnityEngine.Object overload of Push, so the Button is pushed
			// through the general object path rather than a sealed-type path.
			ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetImgAlpha(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			UnityEngine.UI.Image target = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			// luaL_checknumber yields a double, which is narrowed to float here. A Lua value of
			// 0.5 reaches SetImgAlpha as 0.5f.
			float alpha = (float)LuaDLL.luaL_checknumber(L, 3);
			resourceManager.SetImgAlpha(target, alpha);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetImgGray(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			UnityEngine.UI.Image target = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			// The gray parameter is narrowed from a Lua number to a float in the same way as the
			// alpha value.
			float grayParm = (float)LuaDLL.luaL_checknumber(L, 3);
			resourceManager.SetImgGray(target, grayParm);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetChildRect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			GameObject objGo = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			RectTransform childRect = resourceManager.GetChildRect(objGo);
			ToLua.PushSealed<RectTransform>(L, childRect);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateUIObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string className = ToLua.CheckString(L, 2);
			// The created object comes back typed only as UnityEngine.Object, and Push hands it to
			// Lua as that object.
			UnityEngine.Object o = resourceManager.CreateUIObject(className);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeRectParent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			// Argument order here is child first, then parent. This is the reverse of
			// AddPrefabChild, which takes the parent in slot 2.
			GameObject objGo = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			GameObject parentGo = (GameObject)ToLua.CheckObject(L, 3, typeof(GameObject));
			RectTransform o = resourceManager.ChangeRectParent(objGo, parentGo);
			ToLua.PushSealed<RectTransform>(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAudio(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string abName = ToLua.CheckString(L, 2);
			string[] assetNames = ToLua.CheckStringArray(L, 3);
			// The callback must be a Lua function; CheckLuaFunction rejects nil and other types,
			// so Lua has no way to omit it.
			LuaFunction func = ToLua.CheckLuaFunction(L, 4);
			resourceManager.LoadAudio(abName, assetNames, func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadSceneBundle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string sceneName = ToLua.CheckString(L, 2);
			// The scene callback is converted into an Action over an object array, unlike
			// LoadSceneAsync and LoadSceneSync, which take raw Lua functions.
			Action<UnityEngine.Object[]> func = (Action<UnityEngine.Object[]>)ToLua.CheckDelegate<Action<UnityEngine.Object[]>>(L, 3);
			resourceManager.LoadSceneBundle(sceneName, func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadSceneAsync(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string abName = ToLua.CheckString(L, 2);
			// Both slots 3 and 4 are required Lua functions, a per-load callback and a finish
			// callback, and they are passed to the manager in that order.
			LuaFunction func = ToLua.CheckLuaFunction(L, 3);
			LuaFunction finish = ToLua.CheckLuaFunction(L, 4);
			resourceManager.LoadSceneAsync(abName, func, finish);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadSceneSync(IntPtr L)
	{
		int result;
		try
		{
			// LoadSceneSync takes the same four slots as LoadSceneAsync, so a caller can switch
			// between the two without changing its arguments.
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string abName = ToLua.CheckString(L, 2);
			LuaFunction func = ToLua.CheckLuaFunction(L, 3);
			LuaFunction finish = ToLua.CheckLuaFunction(L, 4);
			resourceManager.LoadSceneSync(abName, func, finish);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadGoFromBundle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			// Slot 2 must be an AssetBundle userdata already held by Lua; this callback loads from
			// that bundle and does not look bundles up by name.
			UnityEngine.AssetBundle bundle = (UnityEngine.AssetBundle)ToLua.CheckObject(L, 2, typeof(UnityEngine.AssetBundle));
			string assetName = ToLua.CheckString(L, 3);
			GameObject o = resourceManager.LoadGoFromBundle(bundle, assetName);
			// The loaded GameObject is pushed as a sealed type; a null result from the manager is
			// passed on to Lua unchanged.
			ToLua.PushSealed<GameObject>(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadAllBundle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			resourceManager.UnloadAllBundle();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadAssetBundle(IntPtr L)
	{
		int result;
		try
		{
			// Only a bundle name is needed, while UnloadAllBundle takes no name at all.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string abName = ToLua.CheckString(L, 2);
			resourceManager.UnloadAssetBundle(abName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands are read with ToObject and cast to UnityEngine.Object, with no type
			// check. A value of another type throws InvalidCastException, which the catch reports
			// as a Lua error.
			UnityEngine.Object objA = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object objB = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses Unity's overloaded == on UnityEngine.Object, so a destroyed object
			// compares equal to null, rather than plain reference equality.
			bool b = objA == objB;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cur_scene(IntPtr L)
	{
		// obj is declared outside the try so that the catch can pass the possibly null receiver to
		// the error helper with the nil-index message.
		object obj = null;
		int result;
		try
		{
			// The receiver is read with ToObject, not CheckObject. A nil self gives null, the
			// property access then throws, and the catch reports it.
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)obj;
			string cur_scene = resourceManager.cur_scene;
			LuaDLL.lua_pushstring(L, cur_scene);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index cur_scene on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cur_scene(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)obj;
			// The new value must be a Lua string, which CheckString converts. A value of any other
			// type raises an error, and cur_scene stays as it was.
			string cur_scene = ToLua.CheckString(L, 2);
			resourceManager.cur_scene = cur_scene;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index cur_scene on a nil value");
		}
		return result;
	}
}
