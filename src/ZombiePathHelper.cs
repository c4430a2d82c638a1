using UnityEngine;

/// <summary>
/// A zombie's straight path, relative to the car: from where it was created to the car's edge,
/// Radar.zombieNearCarDistance from the centre on the ground.
/// </summary>
public class ZombiePathHelper
{
    Vector3 endPos;

    public ZombiePathHelper(Vector3 startPos)
    {
        endPos = new Vector3(startPos.x, 0, startPos.z).normalized * Radar.zombieNearCarDistance;
    }

    public Vector3 getEndPos()
    {
        return endPos;
    }

    /// <summary>
    /// The point step further along the path from pos, stopping at its end.
    /// </summary>
    public Vector3 getNextPos(Vector3 pos, float step)
    {
        return Vector3.MoveTowards(pos, endPos, step);
    }
}
