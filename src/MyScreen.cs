using UnityEngine;

public static class MyScreen { public static float inverseWidth, inverseHeight; public static Vector2 screenScale; public static void init() { } }
