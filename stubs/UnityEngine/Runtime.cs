// Stand-in for the Unity engine (UnityEngine): application paths, the log, screen and camera,
// player prefs, the clipboard, renderers and meshes, audio with no sound device, and the Android
// Java bridge, which only logs its calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android, WindowsEditor }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer, whatever the host, so platform checks in game code take that branch.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get { return Directory.GetCurrentDirectory().Replace("\\", "/") + "/Assets"; } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory().Replace("\\", "/") + "/PersistentData"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 screen, unlike Unity, which reports the real display or window
        /// size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>An orthographic camera; screen, viewport and world points map linearly around its position.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, unlike Unity, which
        /// keeps player prefs on disk across runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain field with no link to the system clipboard, unlike Unity's.
        /// </summary>
        public static string systemCopyBuffer = "";
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class Texture2D : Object { }
    public class TextAsset : Object { }
    public sealed class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only flags the source as playing when a clip is set, and nothing clears the flag until
        /// Stop, since no clip ever ends here, unlike Unity.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>No sound device: logs the clip and the place.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("PlayClipAtPoint " + (clip == null ? "null" : clip.name) + " " + position);
        }
    }

    /// <summary>The Android Java bridge: each call is logged with its class, method and arguments.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        protected void Log(string method, object[] args)
        {
            Debug.Log("AndroidJava " + className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
        }
        public void Call(string method, params object[] args) { Log(method, args); }
        public T Call<T>(string method, params object[] args) { Log(method, args); return default(T); }
        public void CallStatic(string method, params object[] args) { Log(method, args); }
        public T GetStatic<T>(string field)
        {
            Log(field, null);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
            return default(T);
        }
        public void Dispose() { }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
