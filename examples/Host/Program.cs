// The host's part, played in place of the Unity player: builds the first scene and ticks frames.
// Run from this folder, so that Assets/StreamingAssets is the game's package.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 300;

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.transform.position = new Vector3(0, 0, -10);
        GameObject guiCamera = new GameObject("GuiCamera");
        guiCamera.tag = "GuiCamera";
        guiCamera.AddComponent<Camera>();

        GameObject main = new GameObject("Main");
        main.AddComponent<global::Main>();
        main.AddComponent<DataEyeManager>();

        for (int i = 0; i < frames; i++)
        {
            Engine.Step(1 / 60f);
        }
        Console.WriteLine("Played " + frames + " frames.");
    }
}
