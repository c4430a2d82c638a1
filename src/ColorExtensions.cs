using UnityEngine;

public static class ColorExtensions { public static Color setAlpha(this Color c, float alpha) { return c; } }  // class name is a placeholder
