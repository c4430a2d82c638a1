using UnityEngine;

/// <summary>
/// An AnimationCurve sampled into a lookup table, evaluated by linear interpolation, with an inverse
/// lookup for curves that rise monotonically.
/// </summary>
public class MyCurve
{
    private const int DEFAULT_SAMPLE_COUNT = 100;

    private float[] table;

    public MyCurve(AnimationCurve curve) : this(curve, DEFAULT_SAMPLE_COUNT, false)
    {
    }

    // Times are always normalized (0-1) over the curve's keys; the flag stays for RotateTable's call.
    public MyCurve(AnimationCurve curve, int sampleCount, bool isNormalizedTime)
    {
        // The table spans the curve's keys; a curve without keys is taken as 0..1.
        int n = curve.length;
        float startTime = n > 0 ? curve[0].time : 0f;
        float timeLength = n > 1 ? curve[n - 1].time - startTime : 1f;
        table = new float[sampleCount + 1];
        for (int i = 0; i <= sampleCount; i++)
        {
            table[i] = curve.Evaluate(startTime + timeLength * i / sampleCount);
        }
    }

    public float evaluate(float t)
    {
        float index = Mathf.Clamp01(t) * (table.Length - 1);
        int i = Mathf.Min((int)index, table.Length - 2);
        return Mathf.Lerp(table[i], table[i + 1], index - i);
    }

    /// <summary>
    /// The first normalized time at which the curve reaches value, interpolated between samples, so
    /// that evaluate gives value back there; the end time when it never does.
    /// </summary>
    public float getFirstTimeByValue(float value)
    {
        float normalized = 1f;
        for (int i = 0; i < table.Length; i++)
        {
            if (table[i] >= value)
            {
                normalized = 0f;
                if (i > 0)
                {
                    normalized = (i - 1 + (value - table[i - 1]) / (table[i] - table[i - 1])) / (table.Length - 1);
                }
                break;
            }
        }
        return normalized;
    }
}
