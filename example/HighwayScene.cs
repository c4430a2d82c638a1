using UnityEngine;

/// <summary>
/// Builds the highway scene's objects the way the scene file holds them (placeholder until its issue fills it).
/// </summary>
public static class HighwayScene
{
    public static void build()
    {
        EngineHost.beginScene();
        EngineHost.endScene();
    }
}
