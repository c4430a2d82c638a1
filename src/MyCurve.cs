using UnityEngine;

/// <summary>
/// An AnimationCurve sampled into a lookup table, evaluated by linear interpolation, with an inverse
/// lookup for curves that rise monotonically.
/// </summary>
public class MyCurve
{
    private const int DEFAULT_SAMPLE_COUNT = 100;

    private float[] table;
    private float startTime;
    private float timeLength;
    //为true时时间为归一化时间(0-1)，否则为曲线自身的时间
    private bool isNormalizedTime;

    public MyCurve(AnimationCurve curve) : this(curve, DEFAULT_SAMPLE_COUNT, false)
    {
    }

    public MyCurve(AnimationCurve curve, int sampleCount, bool isNormalizedTime)
    {
        this.isNormalizedTime = isNormalizedTime;
        // The table spans the curve's keys; a curve without keys is taken as 0..1.
        int n = curve.length;
        startTime = n > 0 ? curve[0].time : 0f;
        timeLength = n > 1 ? curve[n - 1].time - startTime : 1f;
        table = new float[sampleCount + 1];
        for (int i = 0; i <= sampleCount; i++)
        {
            table[i] = curve.Evaluate(startTime + timeLength * i / sampleCount);
        }
    }

    public float evaluate(float t)
    {
        float normalized = isNormalizedTime ? t : (t - startTime) / timeLength;
        float index = Mathf.Clamp01(normalized) * (table.Length - 1);
        int i = Mathf.Min((int)index, table.Length - 2);
        return Mathf.Lerp(table[i], table[i + 1], index - i);
    }

    /// <summary>
    /// The first time at which the curve reaches value, interpolated between samples, so that
    /// evaluate gives value back there; the end time when it never does.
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
        return isNormalizedTime ? normalized : startTime + normalized * timeLength;
    }
}
