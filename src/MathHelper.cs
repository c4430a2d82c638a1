using UnityEngine;

public static class MathHelper
{
    public static int[] get2DArrayLine(int[,] table, int row)
    {
        int[] line = new int[table.GetLength(1)];
        for (int i = 0; i < line.Length; i++)
        {
            line[i] = table[row, i];
        }
        return line;
    }

    /// <summary>
    /// True when to is clockwise from from, seen from above (XZ plane).
    /// </summary>
    public static bool isDirectionAtDirecitonRight(Vector3 from, Vector3 to)
    {
        return Vector3.Cross(from, to).y > 0;
    }

    /// <summary>
    /// Screen space (y up): true when to is clockwise from from, the way a positive yaw turns the
    /// lottery wheel that faces the camera.
    /// </summary>
    public static bool isDirectionAtDirecitonRight(Vector2 from, Vector2 to)
    {
        return from.x * to.y - from.y * to.x < 0;
    }

    /// <summary>
    /// Maps an Euler angle to -180..180, for example 350 to -10.
    /// </summary>
    public static float getFixedAngle(float angle)
    {
        angle %= 360f;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle < -180f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>
    /// Size of the camera's view at the given distance in front of it.
    /// </summary>
    public static void calculateClipPlaneSize(Camera cam, float distance, out float height, out float width)
    {
        height = 2f * distance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
        width = height * cam.aspect;
    }
}
