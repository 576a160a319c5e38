// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Networking):
// WWW over files and HTTP, asset bundles as text files of asset names with blank placeholder assets,
// Resources, and scene loading that only names the active scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        Task<byte[]> task;
        byte[] m_bytes;
        string m_error;

        public WWW(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                task = http.GetAsync(url).ContinueWith(t =>
                {
                    HttpResponseMessage r = t.Result;
                    if (!r.IsSuccessStatusCode) throw new IOException((int)r.StatusCode + " " + r.ReasonPhrase);
                    return r.Content.ReadAsByteArrayAsync().Result;
                });
                return;
            }
            try
            {
                m_bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
        }

        public bool isDone { get { return task == null || task.IsCompleted; } }
        public string error
        {
            get
            {
                if (task != null && task.IsFaulted) return task.Exception.GetBaseException().Message;
                return m_error;
            }
        }
        public byte[] bytes
        {
            get
            {
                if (task != null && task.IsCompleted && !task.IsFaulted) return task.Result;
                return m_bytes ?? new byte[0];
            }
        }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Does nothing, so an HTTP request keeps running; Unity's Dispose aborts the download.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>A bundle file lists one asset name a line; a manifest bundle lists "bundle: dep1 dep2".</summary>
    public class AssetBundle : Object
    {
        string[] lines;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            AssetBundle ab = new AssetBundle();
            ab.name = Path.GetFileName(path);
            ab.lines = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            return ab;
        }

        internal static Object Placeholder(Type type, string name)
        {
            Object o;
            if (type == typeof(GameObject))
            {
                GameObject go = new GameObject(name);
                Engine.objects.Remove(go);
                o = go;
            }
            else o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            if (type == typeof(AssetBundleManifest)) return new AssetBundleManifest(lines);
            // Each call makes a new placeholder, whereas Unity returns the same object for
            // repeated loads of one asset.
            return lines.Contains(name) ? Placeholder(type, name) : null;
        }
        public Object[] LoadAllAssets(Type type) { return lines.Select(l => Placeholder(type, l)).ToArray(); }
        public string[] GetAllScenePaths() { return lines.Where(l => l.EndsWith(".unity")).ToArray(); }
        /// <summary>
        /// The argument is ignored and placeholders already loaded stay alive; in Unity, true also
        /// destroys every asset loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>();
        internal AssetBundleManifest(string[] lines)
        {
            name = "AssetBundleManifest";
            foreach (string l in lines)
            {
                int i = l.IndexOf(':');
                if (i > 0) deps[l.Substring(0, i).Trim()] = l.Substring(i + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
        public string[] GetAllDependencies(string assetBundleName)
        {
            string[] d;
            // Only the dependencies written on that bundle's own line come back; Unity's
            // GetAllDependencies also includes indirect ones.
            return deps.TryGetValue(assetBundleName, out d) ? (string[])d.Clone() : new string[0];
        }
    }

    public static class Resources
    {
        /// <summary>A placeholder named path when a file Assets/Resources/path.* exists, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Length == 0) return null;
            return (T)AssetBundle.Placeholder(typeof(T), path);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action onDone;
        public float progress { get; private set; }
        public bool isDone { get { return progress >= 1; } }
        internal void Advance()
        {
            progress = Math.Min(1, progress + 0.25f);
            if (!isDone) return;
            Engine.operations.Remove(this);
            if (onDone != null) onDone();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "";
        static SceneManager() { Engine.reset += () => active = ""; }
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        /// <summary>
        /// The scene becomes active at once; Unity's LoadScene takes effect on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { active = sceneName; }
        /// <summary>Finishes over four frames, progress rising to 1.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { onDone = () => active = sceneName };
            Engine.operations.Add(op);
            return op;
        }
    }
}

namespace UnityEngine.Networking
{
}
