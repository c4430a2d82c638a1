using System.Collections.Generic;

/// <summary>
/// One wave's entries as parallel lists: entry i creates amountsList[i] zombies of
/// zombieTypeList[i] (0 is level 1) startTimeList[i] seconds after the wave starts, spread over
/// totalCreateTimeList[i] seconds, the sub-kind drawn by subZombieProbabilityList[i].
/// </summary>
public class ZombieWaveData
{
    public int[] amountsList, zombieTypeList;
    public float[] startTimeList, totalCreateTimeList;
    public List<float>[] subZombieProbabilityList;

    /// <summary>
    /// Each entry reads: type, amounts, start time, total create time, then the sub-kind
    /// probabilities.
    /// </summary>
    public ZombieWaveData(params float[][] entries)
    {
        amountsList = new int[entries.Length];
        zombieTypeList = new int[entries.Length];
        startTimeList = new float[entries.Length];
        totalCreateTimeList = new float[entries.Length];
        subZombieProbabilityList = new List<float>[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            zombieTypeList[i] = (int)entries[i][0];
            amountsList[i] = (int)entries[i][1];
            startTimeList[i] = entries[i][2];
            totalCreateTimeList[i] = entries[i][3];
            subZombieProbabilityList[i] = new List<float>(entries[i]).GetRange(4, entries[i].Length - 4);
        }
    }
}
