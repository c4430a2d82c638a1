using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared steps of the tests: a fresh engine and save file, scene loading, and clicks made with
/// mouse input over a button's screen rect.
/// </summary>
public static class TestGame
{
    public static void fresh()
    {
        EngineHost.reset();
        EngineHost.playerPrefsFile = System.IO.Path.GetTempFileName();
        EngineHost.reloadPlayerPrefs();
        GameData.loadAllData();
        Platform.billingPaysForTest = false;
        GameController.isUnityAds = false;
        Program.registerScenes();
    }

    public static void load(int scene)
    {
        fresh();
        Application.LoadLevel(scene);
        EngineHost.run(2);
    }

    public static Vector3 centerOf(GUITexture tex)
    {
        Rect r = tex.pixelInset;
        return new Vector3(tex.transform.position.x * Screen.width + r.x + r.width / 2, tex.transform.position.y * Screen.height + r.y + r.height / 2, 0);
    }

    public static void click(MyButton bt)
    {
        EngineHost.setMousePosition(centerOf(bt.guiTexture));
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        EngineHost.setMouseButton(0, false);
        EngineHost.step();
    }

    /// <summary>A press and release of the back key (Escape), then frames to let it act.</summary>
    public static void pressBack(int frames)
    {
        EngineHost.setKey(KeyCode.Escape, true);
        EngineHost.step();
        EngineHost.setKey(KeyCode.Escape, false);
        EngineHost.run(frames);
    }

    /// <summary>Runs frames until the screen switch is over.</summary>
    public static void settle(int frames = 90)
    {
        EngineHost.run(frames);
    }
}
