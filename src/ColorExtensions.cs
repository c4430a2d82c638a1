/*
 * setAlpha returns a new color with the same RGB and the given alpha.
 */
using UnityEngine;

public static class ColorExtensions
{
    public static Color setAlpha(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
