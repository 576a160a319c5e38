using System.IO;
using UnityEngine;
using LuaInterface;

namespace LuaFramework
{
    /// <summary>
    /// Owns the Lua VM: binds the wraps, loads lua/Main.lua and calls its Main().
    /// </summary>
    public class LuaManager : Manager
    {
        private LuaState lua;

        void Start()
        {
            lua = new LuaState();
            LuaBinder.Bind(lua);
            string main = Util.DataPath + "lua/Main.lua";
            if (!File.Exists(main))
            {
                main = Util.AppContentPath() + "lua/Main.lua";
            }
            lua.AddSearchPath(Path.GetDirectoryName(main));
            lua.DoFile(main);
            CallFunction("Main");
        }

        /// <summary>
        /// Calls the Lua function at a dotted name from the globals; null when there is none.
        /// </summary>
        public object[] CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = lua == null ? null : lua.GetFunction(funcName);
            if (func == null)
            {
                return null;
            }
            try
            {
                return func.Call(args);
            }
            finally
            {
                func.Dispose();
            }
        }

        void OnDestroy()
        {
            if (lua != null)
            {
                lua.Dispose();
                lua = null;
            }
        }
    }
}
