using UnityEngine;

/// <summary>
/// Recoil on the camera's pitch: each shot kicks the view up, and it settles back down at a fixed
/// speed, always within the pitch clamps.
/// </summary>
public class BacklashSimulator
{
    public float kickAngle = 1.5f;
    /// <summary>
    /// Degrees per second the view settles back by.
    /// </summary>
    public float recoverSpeed = 10f;

    Transform target;
    float angleUpClamp;
    float angleDownClamp;
    float backlashAngle;

    public BacklashSimulator(Transform target, float angleUpClamp, float angleDownClamp)
    {
        this.target = target;
        this.angleUpClamp = angleUpClamp;
        this.angleDownClamp = angleDownClamp;
    }

    public void onShoot()
    {
        // Only the rise the clamp allowed is owed back, so a kick at the top clamp settles nothing.
        backlashAngle -= addPitch(-kickAngle);
    }

    public void simulate(float deltaTime)
    {
        if (backlashAngle > 0)
        {
            float back = Mathf.Min(backlashAngle, recoverSpeed * deltaTime);
            backlashAngle -= back;
            addPitch(back);
        }
    }

    /// <summary>
    /// Adds to the pitch (negative looks up) within -angleUpClamp..angleDownClamp and returns the
    /// change made.
    /// </summary>
    float addPitch(float delta)
    {
        Vector3 angles = target.eulerAngles;
        float angleX = angles.x >= 270 ? angles.x - 360 : angles.x;
        float newAngleX = Mathf.Clamp(angleX + delta, -angleUpClamp, angleDownClamp);
        target.eulerAngles = new Vector3(newAngleX, angles.y, angles.z);
        return newAngleX - angleX;
    }
}
