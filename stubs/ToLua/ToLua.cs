// Stand-in for tolua (namespace LuaInterface): the stack helpers that the generated wraps call.
// Check* functions throw a LuaException on a wrong argument; the wrap catches it and hands it to
// LuaDLL.toluaL_exception, which returns the error to the Lua-side wrapper instead of raising it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) { return Lua.FromIntPtr(L).GetTop(); }
        public static void lua_pushboolean(IntPtr L, bool value) { Lua.FromIntPtr(L).PushBoolean(value); }
        public static void lua_pushstring(IntPtr L, string value) { Lua.FromIntPtr(L).PushString(value); }
        public static void lua_pushnumber(IntPtr L, double value) { Lua.FromIntPtr(L).PushNumber(value); }
        public static void lua_pushinteger(IntPtr L, long value) { Lua.FromIntPtr(L).PushInteger(value); }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            if (!l.IsNumber(stackPos)) throw ToLua.ArgError(L, stackPos, "number");
            return l.ToNumber(stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.Type(stackPos) != LuaType.Boolean) throw ToLua.ArgError(L, stackPos, "boolean");
            return l.ToBoolean(stackPos);
        }

        /// <summary>Pushes the error marker and the message; the Lua-side wrapper raises it.</summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            Lua l = Lua.FromIntPtr(L);
            l.RawGetInteger(LuaRegistry.Index, LuaState.Get(L).errorRef);
            l.PushString(message);
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return luaL_throw(L, o == null && msg != null ? msg : e.Message);
        }
    }

    public static class ToLua
    {
        #region reading
        internal static LuaException ArgError(IntPtr L, int pos, string expected)
        {
            Lua l = Lua.FromIntPtr(L);
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, l.TypeName(l.Type(pos))));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }

        public static object ToObject(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            stackPos = l.AbsIndex(stackPos);
            switch (l.Type(stackPos))
            {
                case LuaType.Boolean: return l.ToBoolean(stackPos);
                case LuaType.Number: return l.ToNumber(stackPos);
                case LuaType.String: return l.ToString(stackPos, false);
                case LuaType.UserData: return LuaState.Get(L).ToUserData(stackPos);
                case LuaType.Function: return ToLuaFunction(L, stackPos);
                // A table with a numeric x field becomes a Vector3, and any other table becomes
                // null; tolua tells vectors by their metatable and returns other tables as
                // LuaTable objects.
                case LuaType.Table: return l.GetField(stackPos, "x") == LuaType.Number ? (object)PopVector(l, stackPos) : PopNull(l);
                default: return null;
            }
        }

        static object PopNull(Lua l) { l.Pop(1); return null; }

        static Vector3 PopVector(Lua l, int pos)
        {
            l.Pop(1);
            return ToVector3(l.Handle, pos);
        }

        public static object[] ToParamsObject(IntPtr L, int stackPos, int count)
        {
            object[] list = new object[Math.Max(0, count)];
            for (int i = 0; i < list.Length; i++) list[i] = ToObject(L, stackPos + i);
            return list;
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.Type(stackPos) == LuaType.String || l.Type(stackPos) == LuaType.Number ? l.ToString(stackPos, false) : null;
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            LuaType t = Lua.FromIntPtr(L).Type(stackPos);
            if (t != LuaType.String && t != LuaType.Number && t != LuaType.Nil) throw ArgError(L, stackPos, "string");
            return ToString(L, stackPos);
        }

        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.Type(stackPos) != LuaType.String) throw ArgError(L, stackPos, "string");
            return l.ToBuffer(stackPos);
        }

        public static Vector2 ToVector2(IntPtr L, int stackPos) { return ToVector3(L, stackPos); }
        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            stackPos = l.AbsIndex(stackPos);
            if (l.Type(stackPos) != LuaType.Table) return Vector3.zero;
            float[] v = new float[3];
            string[] keys = { "x", "y", "z" };
            for (int i = 0; i < 3; i++)
            {
                l.GetField(stackPos, keys[i]);
                v[i] = (float)l.ToNumber(-1);
                l.Pop(1);
            }
            return new Vector3(v[0], v[1], v[2]);
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.Type(stackPos) != LuaType.Function) return null;
            l.PushCopy(stackPos);
            return new LuaFunction(LuaState.Get(L), l.Ref(LuaRegistry.Index));
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            LuaType t = Lua.FromIntPtr(L).Type(stackPos);
            if (t != LuaType.Function && t != LuaType.Nil) throw ArgError(L, stackPos, "function");
            return ToLuaFunction(L, stackPos);
        }

        /// <summary>A delegate of type T that calls the Lua function, or the delegate the userdata holds.</summary>
        public static T CheckDelegate<T>(IntPtr L, int stackPos) where T : class
        {
            object o = ToObject(L, stackPos);
            if (o == null || o is T) return (T)o;
            LuaFunction func = o as LuaFunction;
            if (func == null) throw ArgError(L, stackPos, typeof(T).Name);
            return (T)(object)MakeDelegate(func, typeof(T));
        }

        static Delegate MakeDelegate(LuaFunction func, Type t)
        {
            ParameterExpression[] ps = t.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(Expression.Constant(func), typeof(LuaFunction).GetMethod("Call"),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
            return Expression.Lambda(t, call, ps).Compile();
        }

        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            object o = ToObject(L, stackPos);
            if (o == null && Lua.FromIntPtr(L).Type(stackPos) == LuaType.Nil && !type.IsValueType) return null;
            if (!type.IsInstanceOfType(o)) throw ArgError(L, stackPos, type.FullName);
            return o;
        }

        public static object CheckObject<T>(IntPtr L, int stackPos) { return CheckObject(L, stackPos, typeof(T)); }

        /// <summary>A Lua table (from 1) or an array userdata, as a T[].</summary>
        static T[] CheckArray<T>(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            stackPos = l.AbsIndex(stackPos);
            if (l.Type(stackPos) == LuaType.Nil) return null;
            T[] arr = ToObject(L, stackPos) as T[];
            if (arr != null) return arr;
            if (l.Type(stackPos) != LuaType.Table) throw ArgError(L, stackPos, typeof(T).Name + "[]");
            List<T> list = new List<T>();
            for (int i = 1; l.RawGetInteger(stackPos, i) != LuaType.Nil; i++)
            {
                object v = ToObject(L, -1);
                l.Pop(1);
                list.Add((T)ConvertTo(v, typeof(T)));
            }
            l.Pop(1);
            return list.ToArray();
        }

        public static string[] CheckStringArray(IntPtr L, int stackPos) { return CheckArray<string>(L, stackPos); }
        public static T[] CheckNumberArray<T>(IntPtr L, int stackPos) { return CheckArray<T>(L, stackPos); }
        public static T[] CheckStructArray<T>(IntPtr L, int stackPos) { return CheckArray<T>(L, stackPos); }
        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos) { return CheckArray<T>(L, stackPos); }
        #endregion

        #region pushing
        /// <summary>Numbers, strings and booleans as Lua values, vectors as {x=, y=, z=}, the rest as userdata.</summary>
        public static void Push(IntPtr L, object o)
        {
            Lua l = Lua.FromIntPtr(L);
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null)) l.PushNil();
            else if (o is bool) l.PushBoolean((bool)o);
            else if (o is string) l.PushString((string)o);
            else if (o is LuaByteBuffer) l.PushBuffer(((LuaByteBuffer)o).buffer);
            else if (o is LuaFunction) ((LuaFunction)o).Push();
            else if (o is Vector2 || o is Vector3)
            {
                Vector3 v = o is Vector2 ? (Vector3)(Vector2)o : (Vector3)o;
                // Vectors go as plain tables with no metatable, so the Lua-side Vector3 methods
                // and operators that tolua installs are not there.
                l.CreateTable(0, 3);
                l.PushNumber(v.x); l.SetField(-2, "x");
                l.PushNumber(v.y); l.SetField(-2, "y");
                l.PushNumber(v.z); l.SetField(-2, "z");
            }
            else if (o.GetType().IsPrimitive || o is decimal) l.PushNumber(Convert.ToDouble(o));
            else LuaState.Get(L).PushUserData(o);
        }

        public static void PushObject(IntPtr L, object o) { Push(L, o); }
        public static void PushSealed<T>(IntPtr L, T o) { Push(L, o); }
        public static void PushValue<T>(IntPtr L, T o) where T : struct { Push(L, o); }

        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, o == null ? "nil" : o.ToString());
            return 1;
        }
        #endregion

        #region arrays and reflection
        internal static int ArrayIndex(IntPtr L)
        {
            try
            {
                Array arr = (Array)ToObject(L, 1);
                if (Lua.FromIntPtr(L).IsNumber(2)) Push(L, arr.GetValue((int)LuaDLL.luaL_checknumber(L, 2)));
                else if (ToString(L, 2) == "Length") LuaDLL.lua_pushnumber(L, arr.Length);
                else Lua.FromIntPtr(L).PushNil();
                return 1;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        internal static int ArrayNewIndex(IntPtr L)
        {
            try
            {
                Array arr = (Array)ToObject(L, 1);
                arr.SetValue(ConvertTo(ToObject(L, 3), arr.GetType().GetElementType()), (int)LuaDLL.luaL_checknumber(L, 2));
                return 0;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        internal static int ArrayLength(IntPtr L)
        {
            try
            {
                LuaDLL.lua_pushnumber(L, ((Array)ToObject(L, 1)).Length);
                return 1;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        static object ConvertTo(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (t == typeof(Vector2) && v is Vector3) return (Vector2)(Vector3)v;
            if (v is LuaFunction && typeof(Delegate).IsAssignableFrom(t)) return MakeDelegate((LuaFunction)v, t);
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt32(v));
            return Convert.ChangeType(v, t);
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

        /// <summary>A type with no wrap: (true, value) for a public field or property, (false, true) for a method.</summary>
        internal static int ReflectGet(IntPtr L)
        {
            try
            {
                object o = ToObject(L, 1);
                string name = ToString(L, 2);
                Type t = o.GetType();
                PropertyInfo p = name == null ? null : t.GetProperty(name, Members);
                FieldInfo f = name == null ? null : t.GetField(name, Members);
                if (p != null || f != null)
                {
                    LuaDLL.lua_pushboolean(L, true);
                    Push(L, p != null ? p.GetValue(o) : f.GetValue(o));
                    return 2;
                }
                LuaDLL.lua_pushboolean(L, false);
                LuaDLL.lua_pushboolean(L, t.GetMethods(Members).Any(m => m.Name == name));
                return 2;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        internal static int ReflectSet(IntPtr L)
        {
            try
            {
                object o = ToObject(L, 1);
                string name = ToString(L, 2);
                PropertyInfo p = o.GetType().GetProperty(name, Members);
                FieldInfo f = o.GetType().GetField(name, Members);
                if (p != null) p.SetValue(o, ConvertTo(ToObject(L, 3), p.PropertyType));
                else if (f != null) f.SetValue(o, ConvertTo(ToObject(L, 3), f.FieldType));
                else throw new LuaException("field or property " + name + " does not exist");
                return 0;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }

        /// <summary>Calls the public method of that name whose parameter count fits (self, name, args...).</summary>
        internal static int ReflectCall(IntPtr L)
        {
            try
            {
                object o = ToObject(L, 1);
                string name = ToString(L, 2);
                object[] args = ToParamsObject(L, 3, LuaDLL.lua_gettop(L) - 2);
                MethodInfo m = o.GetType().GetMethods(Members).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length && !x.IsGenericMethodDefinition);
                if (m == null) throw new LuaException("no method " + name + " takes " + args.Length + " arguments");
                ParameterInfo[] ps = m.GetParameters();
                for (int i = 0; i < args.Length; i++) args[i] = ConvertTo(args[i], ps[i].ParameterType);
                object r = m.Invoke(o, args);
                if (m.ReturnType == typeof(void)) return 0;
                Push(L, r);
                return 1;
            }
            catch (Exception e) { return LuaDLL.toluaL_exception(L, e); }
        }
        #endregion
    }

    public static class TypeChecker
    {
        static bool Fits(IntPtr L, int pos, Type t)
        {
            LuaType lt = Lua.FromIntPtr(L).Type(pos);
            if (t == typeof(string)) return lt == LuaType.String || lt == LuaType.Nil;
            if (t == typeof(LuaFunction)) return lt == LuaType.Function || lt == LuaType.Nil;
            if (t == typeof(Vector2) || t == typeof(Vector3)) return lt == LuaType.Table;
            if (t.IsPrimitive) return lt == LuaType.Number;
            if (typeof(Delegate).IsAssignableFrom(t) && lt == LuaType.Function) return true;
            return lt == LuaType.Nil || (lt == LuaType.UserData && t.IsInstanceOfType(ToLua.ToObject(L, pos)));
        }

        public static bool CheckTypes<T>(IntPtr L, int begin) { return Fits(L, begin, typeof(T)); }
        public static bool CheckTypes<T1, T2>(IntPtr L, int begin) { return Fits(L, begin, typeof(T1)) && Fits(L, begin + 1, typeof(T2)); }
    }

    public static class StackTraits<T>
    {
        public static T Check(IntPtr L, int stackPos) { return (T)ToLua.CheckObject(L, stackPos, typeof(T)); }
    }
}
