using System;
using System.IO;
using LuaFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in a fresh scene with a temp folder as the current directory (so the
/// application's paths lie inside it).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string root;
    readonly string oldDir;
    readonly TextWriter oldOut;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        oldDir = Directory.GetCurrentDirectory();
        root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(root);
        Directory.SetCurrentDirectory(root);
        oldOut = Console.Out;
        Console.SetOut(log);
    }

    protected string Write(string path, string text)
    {
        string full = Path.Combine(root, path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, text);
        return full;
    }

    protected static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++) Engine.Step(1 / 60f);
    }

    /// <summary>
    /// Starts the game as the host does, with this lua/Main.lua in the package; Do(code) in it
    /// runs a chunk of Lua.
    /// </summary>
    protected void StartGame(string mainLua)
    {
        Write("Assets/StreamingAssets/lua/Main.lua", "function Do(code) return assert(load(code))() end\n" + mainLua);
        new GameObject("Main").AddComponent<Main>();
        Step(2);
    }

    /// <summary>Calls a global Lua function of the running game and returns its results.</summary>
    protected static object[] Lua(string function, params object[] args)
    {
        return AppFacade.Instance.GetManager<LuaManager>("LuaManager").CallFunction(function, args);
    }

    protected static object[] Do(string code)
    {
        return Lua("Do", code);
    }

    public virtual void Dispose()
    {
        Console.SetOut(oldOut);
        Engine.Reset();
        Directory.SetCurrentDirectory(oldDir);
        try { Directory.Delete(root, true); } catch (IOException) { }
    }
}
