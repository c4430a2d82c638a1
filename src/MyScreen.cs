using UnityEngine;

public static class MyScreen
{
    /// <summary>
    /// The layouts are designed for a 960x640 screen; screenScale is the current size against it.
    /// </summary>
    public const float DESIGN_WIDTH = 960f;
    public const float DESIGN_HEIGHT = 640f;

    public static Vector2 screenScale = Vector2.one;

    // Read from the current screen each time, so they are right even before init runs.
    public static float inverseWidth
    {
        get { return 1f / Screen.width; }
    }

    public static float inverseHeight
    {
        get { return 1f / Screen.height; }
    }

    public static void init()
    {
        screenScale = new Vector2(Screen.width / DESIGN_WIDTH, Screen.height / DESIGN_HEIGHT);
    }
}
