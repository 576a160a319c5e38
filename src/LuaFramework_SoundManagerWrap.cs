/// <summary>
/// Binds LuaFramework.SoundManager into Lua as a subclass of the Manager binding, exposing its
/// audio methods and the BtDefautSound string as a property. Method wrappers check the instance in
/// slot 1, convert the arguments, call the C# member, and return how many values they pushed.
/// PlayBGM and Play hand-dispatch C# overloads by argument count and, for Play, by the Lua types of
/// the arguments. The property accessors read the instance without a type check, so calling them on
/// nil produces a specific error message instead of a type error.
/// </summary>
public class LuaFramework_SoundManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(global::LuaFramework.SoundManager), typeof(global::Manager), null);
		L.RegFunction("Clear", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Clear));
		L.RegFunction("Add", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Add));
		L.RegFunction("LoadAudioClip", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.LoadAudioClip));
		L.RegFunction("CanPlayBackSound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.CanPlayBackSound));
		L.RegFunction("SetPlayBackSound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.SetPlayBackSound));
		L.RegFunction("CanPlaySoundEffect", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.CanPlaySoundEffect));
		L.RegFunction("SetPlaySoundEffect", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.SetPlaySoundEffect));
		L.RegFunction("PlayBGM", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.PlayBGM));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Play));
		L.RegFunction("PlayInstance", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.PlayInstance));
		L.RegFunction("AddInstance", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.AddInstance));
		L.RegFunction("StopInstance", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.StopInstance));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter and a setter, so Lua reads and writes mgr.BtDefautSound as a field
		// rather than calling methods.
		L.RegVar("BtDefautSound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.get_BtDefautSound), new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.set_BtDefautSound));
		L.EndClass();
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Clear(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			obj.Clear();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Add(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The clip is type-checked against AudioClip, so passing any other object raises a Lua
			// error before Add runs.
			UnityEngine.AudioClip arg1 = (UnityEngine.AudioClip)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioClip));
			obj.Add(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadAudioClip(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.AudioClip o = obj.LoadAudioClip(arg0);
			// The loaded clip is pushed as the single return value; whatever LoadAudioClip returns
			// is passed straight through.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CanPlayBackSound(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			bool o = obj.CanPlayBackSound();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPlayBackSound(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			// luaL_checkboolean requires a real Lua boolean in slot 2, so a missing flag fails
			// here rather than defaulting.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetPlayBackSound(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CanPlaySoundEffect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			bool o = obj.CanPlaySoundEffect();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPlaySoundEffect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetPlaySoundEffect(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayBGM(System.IntPtr L)
	{
		try
		{
			// The stack top decides which C# overload runs: 2 means instance plus name, 3 adds the
			// boolean flag.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
				string arg0 = LuaInterface.ToLua.CheckString(L, 2);
				obj.PlayBGM(arg0);
				return 0;
			}
			else if (count == 3)
			{
				global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
				string arg0 = LuaInterface.ToLua.CheckString(L, 2);
				// Only in the three-argument form is the flag checked; the two-argument form calls
				// the single-parameter overload.
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				obj.PlayBGM(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other argument count, including calling with just the instance, ends here
				// with a Lua error naming the method.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.PlayBGM");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Play(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Branches are tested in order and the first match wins, so an AudioClip in slot 2 is
			// tried before a string; each branch checks the types before converting, so ToObject
			// and ToString need no further checks.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.AudioClip>(L, 2))
			{
				global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
				UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)LuaInterface.ToLua.ToObject(L, 2);
				obj.Play(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<string>(L, 2))
			{
				global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
				string arg0 = LuaInterface.ToLua.ToString(L, 2);
				obj.Play(arg0);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.AudioClip, UnityEngine.Vector3>(L, 2))
			{
				global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
				UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)LuaInterface.ToLua.ToObject(L, 2);
				// ToVector3 converts the Lua value in slot 3, which CheckTypes has already
				// confirmed is a Vector3.
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				obj.Play(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<string, UnityEngine.Vector3>(L, 2))
			{
				global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
				string arg0 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				obj.Play(arg0, arg1);
				return 0;
			}
			else
			{
				// Reached when the count is neither 2 nor 3, or the types match no overload, such
				// as a number in slot 2.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.Play");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayInstance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Unlike Play, nothing type-checks slot 3 before ToVector3 reads it; only the argument
			// count and the name string are checked.
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			obj.PlayInstance(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddInstance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// AddInstance returns an AudioSource, which is pushed so Lua can keep and control it.
			UnityEngine.AudioSource o = obj.AddInstance(arg0);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopInstance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<global::LuaFramework.SoundManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Unlike AddInstance, StopInstance returns nothing to Lua, so the function returns 0.
			obj.StopInstance(arg0);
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
			// Equality goes through UnityEngine.Object's == operator, so a destroyed manager
			// compares equal to nil-backed values.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_BtDefautSound(System.IntPtr L)
	{
		// Declared outside the try so the catch block can pass whatever was read from slot 1 on to
		// the error report.
		object o = null;
		
		try
		{
			// ToObject does not check the type; if slot 1 is nil, obj is null and reading the
			// property throws, leading to the catch below.
			o = LuaInterface.ToLua.ToObject(L, 1);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)o;
			string ret = obj.BtDefautSound;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// The extra object and message let toluaL_exception report indexing BtDefautSound on
			// nil, not just a bare null-reference exception.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index BtDefautSound on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_BtDefautSound(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			global::LuaFramework.SoundManager obj = (global::LuaFramework.SoundManager)o;
			// The new value must be a string; the instance itself is only cast, so a nil receiver
			// fails on the assignment, not here.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.BtDefautSound = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// Same error path as the getter: a null receiver is reported with the BtDefautSound
			// nil-index message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index BtDefautSound on a nil value");
		}
	}
}
