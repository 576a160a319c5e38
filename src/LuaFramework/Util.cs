using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace LuaFramework
{
    public static class Util
    {
        /// <summary>
        /// Lower-case hex md5 of the string's UTF-8 bytes.
        /// </summary>
        public static string md5(string source)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(source));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The writable data folder, ending with "/".
        /// </summary>
        public static string DataPath
        {
            get { return Application.persistentDataPath + "/" + AppConst.AppName.ToLower() + "/"; }
        }

        /// <summary>
        /// The package's own files, ending with "/".
        /// </summary>
        public static string AppContentPath()
        {
            return Application.streamingAssetsPath + "/";
        }

        /// <summary>
        /// The package's folder as a URL that WWW reads.
        /// </summary>
        public static string GetStreamingPath()
        {
            return "file://" + Application.streamingAssetsPath + "/";
        }

        /// <summary>
        /// Calls module.func in Lua.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>("LuaManager");
            if (luaMgr == null)
            {
                return null;
            }
            return luaMgr.CallFunction(module + "." + func, args);
        }
    }
}
