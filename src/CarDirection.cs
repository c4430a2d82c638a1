using UnityEngine;

/// <summary>
/// The four sides of the parked car, clockwise from its front; the value times 90 is the yaw that
/// looks that way, and ZombieWave, Radar and Warning index per-direction arrays with it.
/// </summary>
public enum CarDirection
{
    FORWARD = 0,
    RIGHT = 1,
    BACK = 2,
    LEFT = 3
}
