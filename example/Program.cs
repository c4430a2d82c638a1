using System;
using UnityEngine;

/// <summary>
/// Does the engine's part of loading a scene: registers the scene builders with the stand-in
/// engine, loads the chosen scene and runs the frame loop.
/// Usage: dotnet run --project example -- garage|highway [endless]|gunner [frames]
/// </summary>
public static class Program
{
    public static void registerScenes()
    {
        EngineHost.registerScene(1, GarageScene.build);
        EngineHost.registerScene(2, HighwayScene.build);
        EngineHost.registerScene(3, GunnerScene.build);
    }

    /// <summary>
    /// Loads scene index; for the highway, hands on the menu's choice of the endless mode.
    /// </summary>
    public static void load(int index, bool isEndless)
    {
        Application.LoadLevel(index);
        if (isEndless)
        {
            H_GameStateController.instance.isEndless = true;
        }
    }

    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "garage";
        bool isEndless = scene == "highway" && args.Length > 1 && args[1] == "endless";
        int frames = args.Length > (isEndless ? 2 : 1) ? int.Parse(args[args.Length - 1]) : 300;
        int index = scene == "garage" ? 1 : scene == "highway" ? 2 : scene == "gunner" ? 3 : -1;
        if (index < 0)
        {
            Console.WriteLine("usage: example garage|highway [endless]|gunner [frames]");
            return 1;
        }
        registerScenes();
        load(index, isEndless);
        EngineHost.run(frames);
        UIBase top = MonoInstance<UISwitcher>.instance != null ? MonoInstance<UISwitcher>.instance.getCurrentUI(true) : null;
        Console.WriteLine("scene " + Application.loadedLevel + " ran " + Time.frameCount + " frames, " + Time.time.ToString("F1") + " s; screen on top: " + (top != null ? top.name : "none") + "; coins: " + GameData.money);
        return 0;
    }
}
