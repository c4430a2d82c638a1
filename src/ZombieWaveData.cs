using System.Collections.Generic;
using UnityEngine;

public class ZombieWaveData
{
    public int[] amountsList, zombieTypeList; public float[] startTimeList, totalCreateTimeList;
    public List<float>[] subZombieProbabilityList;
}
