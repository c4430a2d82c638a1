using UnityEngine;

/// <summary>
/// Counts the distance driven from the car's forward speed.
/// </summary>
public class H_Taximeter : MonoInstance<H_Taximeter>
{
    public float distance;

    void Update()
    {
        // The speed is zero before the run and time stands still in pause, so only driving counts.
        distance += H_Car.speed_Z * Time.deltaTime;
    }
}
