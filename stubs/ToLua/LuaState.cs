// Stand-in for tolua (namespace LuaInterface), handing the Lua VM on to KeraLua (Lua 5.4).
// LuaState builds class tables for the generated wraps; C# objects travel as userdata that map back
// to the same object. C# never raises a Lua error: a C function returns an error marker and the
// message, and the Lua-side wrapper that RegFunction installs raises it in Lua.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    /// <summary>Bytes that reach Lua as a Lua string.</summary>
    public class LuaByteBuffer
    {
        public byte[] buffer;
        public LuaByteBuffer(byte[] buffer) { this.buffer = buffer; }
    }

    public class LuaState : IDisposable
    {
        /// <summary>
        /// Any member that no wrap registers is read, written or called through reflection, and
        /// reading an unknown name gives nil; tolua's class index raises a "field or property does
        /// not exist" error there instead.
        /// </summary>
        const string Boot = @"
local ERR, reflect_get, reflect_set, reflect_call = ...
local classes = {}
local function wrap(f)
  return function(...)
    local r = table.pack(f(...))
    if r[1] == ERR then error(r[2], 2) end
    return table.unpack(r, 1, r.n)
  end
end
reflect_get, reflect_set, reflect_call = wrap(reflect_get), wrap(reflect_set), wrap(reflect_call)
local function index(self, k)
  local c = getmetatable(self)
  while c do
    local v = rawget(c, k)
    if v ~= nil then return v end
    local g = rawget(c, '.get')[k]
    if g then return g(self) end
    c = classes[rawget(c, '.base')]
  end
  local ok, v = reflect_get(self, k)
  if ok then return v end
  if v then return function(s, ...) return reflect_call(s, k, ...) end end
end
local function newindex(self, k, v)
  local c = getmetatable(self)
  while c do
    local s = rawget(c, '.set')[k]
    if s then return s(self, v) end
    c = classes[rawget(c, '.base')]
  end
  return reflect_set(self, k, v)
end
local static = {
  __index = function(t, k)
    local g = rawget(t, '.get')[k]
    if g then return g() end
    local b = classes[rawget(t, '.base')]
    if b then return b[k] end
  end
}
local function beginclass(name, base)
  local cls = classes[name]
  if not cls then
    cls = {['.cs'] = true, ['.get'] = {}, ['.set'] = {}, __index = index, __newindex = newindex, __name = name}
    setmetatable(cls, static)
    classes[name] = cls
    local t = _G
    for part in string.gmatch(name, '[^%.]+%.') do
      part = part:sub(1, -2)
      t[part] = t[part] or {}
      t = t[part]
    end
    t[name:match('[^%.]+$')] = cls
  end
  cls['.base'] = base
  return cls
end
local function regfunc(cls, name, f) rawset(cls, name, wrap(f)) end
local function regvar(cls, name, get, set)
  if get then cls['.get'][name] = wrap(get) end
  if set then cls['.set'][name] = wrap(set) end
end
return beginclass, regfunc, regvar, wrap
";
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        internal readonly Lua L;
        readonly List<object> objects = new List<object>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly List<KeraLua.LuaFunction> keep = new List<KeraLua.LuaFunction>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        internal int errorRef, boxRef, arrayRef, objectRef;
        int beginRef, regFuncRef, regVarRef, wrapRef, currentClass;

        public LuaState()
        {
            L = new Lua();
            states[L.Handle] = this;
            L.NewTable();
            errorRef = L.Ref(LuaRegistry.Index);
            L.NewTable();
            boxRef = L.Ref(LuaRegistry.Index);
            if (L.LoadString(Boot, "tolua") != LuaStatus.OK) throw new LuaException(L.ToString(-1));
            L.RawGetInteger(LuaRegistry.Index, errorRef);
            PushCS(ToLua.ReflectGet);
            PushCS(ToLua.ReflectSet);
            PushCS(ToLua.ReflectCall);
            Check(L.PCall(4, 4, 0));
            wrapRef = L.Ref(LuaRegistry.Index);
            regVarRef = L.Ref(LuaRegistry.Index);
            regFuncRef = L.Ref(LuaRegistry.Index);
            beginRef = L.Ref(LuaRegistry.Index);
            objectRef = MakeClass("System.Object", null);
            arrayRef = MakeClass("System.Array", null);
            L.RawGetInteger(LuaRegistry.Index, arrayRef);
            PushWrapped(ToLua.ArrayIndex);
            L.SetField(-2, "__index");
            PushWrapped(ToLua.ArrayNewIndex);
            L.SetField(-2, "__newindex");
            PushWrapped(ToLua.ArrayLength);
            L.SetField(-2, "__len");
            L.Pop(1);
        }

        public static LuaState Get(IntPtr L)
        {
            return states[Lua.FromIntPtr(L).MainThread.Handle];
        }

        internal void Check(LuaStatus status)
        {
            if (status == LuaStatus.OK) return;
            string msg = L.ToString(-1);
            L.Pop(1);
            throw new LuaException(msg);
        }

        void PushCS(LuaCSFunction f)
        {
            KeraLua.LuaFunction fn = new KeraLua.LuaFunction(f);
            keep.Add(fn);
            L.PushCFunction(fn);
        }

        void PushWrapped(LuaCSFunction f)
        {
            L.RawGetInteger(LuaRegistry.Index, wrapRef);
            PushCS(f);
            Check(L.PCall(1, 1, 0));
        }

        int MakeClass(string name, string baseName)
        {
            L.RawGetInteger(LuaRegistry.Index, beginRef);
            L.PushString(name);
            if (baseName == null) L.PushNil(); else L.PushString(baseName);
            Check(L.PCall(2, 1, 0));
            return L.Ref(LuaRegistry.Index);
        }

        #region wrap registration
        public void BeginClass(Type t, Type baseType, string name = null)
        {
            currentClass = MakeClass(name ?? t.FullName.Replace('+', '.'), baseType == null ? null : baseType.FullName.Replace('+', '.'));
            classRefs[t] = currentClass;
        }
        public void EndClass() { currentClass = 0; }
        public void BeginEnum(Type t) { BeginClass(t, null); }
        public void EndEnum() { EndClass(); }

        public void RegFunction(string name, LuaCSFunction func)
        {
            L.RawGetInteger(LuaRegistry.Index, regFuncRef);
            L.RawGetInteger(LuaRegistry.Index, currentClass);
            L.PushString(name);
            PushCS(func);
            Check(L.PCall(3, 0, 0));
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            L.RawGetInteger(LuaRegistry.Index, regVarRef);
            L.RawGetInteger(LuaRegistry.Index, currentClass);
            L.PushString(name);
            if (get == null) L.PushNil(); else PushCS(get);
            if (set == null) L.PushNil(); else PushCS(set);
            Check(L.PCall(4, 0, 0));
        }
        #endregion

        #region objects
        /// <summary>
        /// Every pushed object stays in objects, ids and the box table for the life of the state,
        /// so one object always gets the same userdata; tolua drops its entry when Lua collects the
        /// userdata.
        /// </summary>
        internal void PushUserData(object o)
        {
            int id;
            if (!ids.TryGetValue(o, out id))
            {
                id = objects.Count;
                objects.Add(o);
                ids[o] = id;
            }
            L.RawGetInteger(LuaRegistry.Index, boxRef);
            if (L.RawGetInteger(-1, id) == LuaType.UserData)
            {
                L.Remove(-2);
                return;
            }
            L.Pop(1);
            IntPtr p = L.NewUserData(4);
            Marshal.WriteInt32(p, id);
            L.RawGetInteger(LuaRegistry.Index, ClassOf(o));
            L.SetMetaTable(-2);
            L.PushCopy(-1);
            L.RawSetInteger(-3, id);
            L.Remove(-2);
        }

        int ClassOf(object o)
        {
            if (o is Array) return arrayRef;
            int r;
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                if (classRefs.TryGetValue(t, out r)) return r;
            }
            return objectRef;
        }

        /// <summary>The object behind a userdata made here, else null.</summary>
        internal object ToUserData(int index)
        {
            if (L.Type(index) != LuaType.UserData || !L.GetMetaTable(index)) return null;
            bool ours = L.GetField(-1, ".cs") == LuaType.Boolean;
            L.Pop(2);
            return ours ? objects[Marshal.ReadInt32(L.ToUserData(index))] : null;
        }
        #endregion

        #region running scripts
        public void AddSearchPath(string path)
        {
            L.GetGlobal("package");
            L.GetField(-1, "path");
            string old = L.ToString(-1);
            L.Pop(1);
            L.PushString(path.Replace("\\", "/").TrimEnd('/') + "/?.lua;" + old);
            L.SetField(-2, "path");
            L.Pop(1);
        }

        /// <summary>
        /// The name is opened as given, relative to the working directory, without package.path or
        /// AddSearchPath; tolua's DoFile finds the file through its search paths.
        /// </summary>
        public void DoFile(string fileName)
        {
            Check(L.LoadFile(fileName));
            Check(L.PCall(0, 0, 0));
        }

        /// <summary>The function at a dotted name from the globals, "a.b.c", or null.</summary>
        public LuaFunction GetFunction(string name)
        {
            L.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                if (L.Type(-1) != LuaType.Table) { L.Pop(1); return null; }
                L.GetField(-1, part);
                L.Remove(-2);
            }
            if (L.Type(-1) != LuaType.Function) { L.Pop(1); return null; }
            return new LuaFunction(this, L.Ref(LuaRegistry.Index));
        }

        public void Dispose()
        {
            states.Remove(L.Handle);
            L.Close();
        }
        #endregion
    }

    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        internal readonly int reference;

        internal LuaFunction(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        /// <summary>Calls the function protected; a Lua error comes back as a LuaException.</summary>
        public object[] Call(params object[] args)
        {
            Lua L = state.L;
            int top = L.GetTop();
            L.RawGetInteger(LuaRegistry.Index, reference);
            foreach (object a in args ?? new object[] { null }) ToLua.Push(L.Handle, a);
            state.Check(L.PCall(args == null ? 1 : args.Length, -1, 0));
            object[] results = new object[L.GetTop() - top];
            for (int i = 0; i < results.Length; i++) results[i] = ToLua.ToObject(L.Handle, top + 1 + i);
            L.SetTop(top);
            return results;
        }

        internal void Push() { state.L.RawGetInteger(LuaRegistry.Index, reference); }

        public void Dispose() { state.L.Unref(LuaRegistry.Index, reference); }
    }
}
