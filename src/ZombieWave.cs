/*
 * Runs a level's zombie waves. startWave loads one countdown per zombie group into the parallel
 * lists startTimeFlagList and indexList; Update counts them down and, as each expires, hands that
 * group to one spawner chosen by how crowded each direction around the car is. onZombieDie counts
 * kills against the wave total and tells ZombieLevel the wave is over at zero, while spawners
 * report finishing through onCreatorOver. Countdowns pause while GameStateController pauses
 * creation or the game is over.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieWave : MonoInstance<ZombieWave>
{
    public ZombieCreator[] creatorList;
    public List<float> startTimeFlagList = new List<float>();
    /// <summary>
    /// Same length and order as startTimeFlagList: entry i is the group index whose countdown is
    /// entry i there.
    /// </summary>
    public List<int> indexList = new List<int>(); 
    public ZombieWaveData waveData;
    public bool isCreating;

    /// <summary>
    /// Zombies of this wave not yet killed; bonus zombies are not counted.
    /// </summary>
    public int currentWaveAmounts;
    public int currentWaveTotal;
    public int hasCreatedAmounts;

    /// <summary>
    /// Makes the wave hint appear once per wave, after the first group starts.
    /// </summary>
    public bool hasHint;

    public List<ZombieCreator> creatorCanLookList;
    void Start()
    {
        for (int i = 0; i < creatorList.Length; i++)
        {
            // Each spawner gets its array position as ID.
            creatorList[i].ID = i;
        }
        EventManager.registerZombieDieEvent(onZombieDie);

        // With a clamped camera only spawners facing a direction the player can look at are
        // collected; the break keeps a spawner from being added twice.
        if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
        {
            for (int i = 0; i < creatorList.Length; i++)
            {
                for (int j = 0; j < MonoInstance<GameStateController>.instance.canLookDirections.Length; j++)
                {
                    if (creatorList[i].toCarDirection == MonoInstance<GameStateController>.instance.canLookDirections[j])
                    {
                        creatorCanLookList.Add(creatorList[i]);
                        break;
                    }
                }
            }
        }
    }

    void Update()
    {
        if (MonoInstance<GameStateController>.instance.isPauseCreateZombie || MonoInstance<GameStateController>.instance.hasOver)
        {
            return;
        }
        if (isCreating)
        {
            // Counting down from the end lets entries be removed without skipping the next one.
            for (int i = startTimeFlagList.Count-1; i >=0 ; i--)
            {
                startTimeFlagList[i] -= Time.deltaTime;
                if (startTimeFlagList[i] < 0)
                {
                    // Both lists are removed at the same position to stay aligned; indexList[i] is
                    // read before its own removal.
                    startTimeFlagList.RemoveAt(i);
                    startCreate(indexList[i]);
                    indexList.RemoveAt(i);

                    // Creation ends once the last countdown fires, which lets startWave accept the
                    // next wave.
                    if (startTimeFlagList.Count == 0)
                    {
                        isCreating = false;
                    }

                    if (!hasHint)
                    {
                        hasHint = true;
                        // The hint shows 2 seconds after the first group starts.
                        Invoke("delayHint", 2f);
                    }
                }
            }               
        }
    }

    void delayHint()
    {
        if (MonoInstance<ZombieLevel>.instance.isFinnalWave)
            MonoInstance<InfoHintController>.instance.showFinalWave();
        else
            MonoInstance<InfoHintController>.instance.showWaveComing(MonoInstance<ZombieLevel>.instance.waveIndex+1);
        MonoInstance<AudioController>.instance.play(AudioType.ZOMBIE_WAVE_COMING);
    }
    public void onZombieDie(Zombie zombie)
    {
        if (zombie.isBonusZombie)
        {
            return;
        }
        // Each non-bonus death lowers the remaining count; the progress bar gets total, remaining
        // and created amounts.
        currentWaveAmounts--;
        UIPlaying.instance.refreshWaveProgress(currentWaveTotal, currentWaveAmounts,hasCreatedAmounts);
        if (currentWaveAmounts <= 0)
        {
            MonoInstance<ZombieLevel>.instance.onWaveEnd();
        }
    }

    public void startWave(ZombieWaveData _waveData)
    {
        // A wave whose countdowns have not all fired is refused and logged.
        if (isCreating)
        {
            Debug.LogError("start wave error: has't complete last wave");
            return;
        }
        isCreating = true;
        hasHint = false;
        waveData = _waveData;
        startTimeFlagList.Clear();
        indexList.Clear();
        // amountsList sets the group count; startTimeList, zombieTypeList and the other per-group
        // lists are read at the same indices and must be at least as long.
        for (int i = 0; i < waveData.amountsList.Length;i++)
        {
            startTimeFlagList.Add(waveData.startTimeList[i]);
            indexList.Add(i);
            if (GameController.isLog)
            {
                Debug.Log("#wave# zombie type:"
                + waveData.zombieTypeList[i] + " ; amounts:" + waveData.amountsList[i] + "; start time:" + waveData.startTimeList[i]);
            }
        }
        
        waveCreateOver = false;
        currentWaveTotal = 0;
        // The total is the sum of group sizes: amounts {5, 3} give 8 zombies to kill.
        foreach(int amounts in waveData.amountsList)
        {
            currentWaveTotal += amounts;
        }
        currentWaveAmounts = currentWaveTotal;
        hasCreatedAmounts = 0;
        UIPlaying.instance.refreshWaveProgress(currentWaveTotal, currentWaveAmounts,hasCreatedAmounts);
    }

    void startCreate(int index)
    {
        // Out-of-range indices are logged and ignored.
        if (index < 0 || index > waveData.amountsList.Length - 1)
        {
            Debug.LogError("cteatorId no fit");
            return;
        }
        // Type 0 groups use the tolerant L1 placement; every other type uses the exact-minimum
        // placement.
        if (waveData.zombieTypeList[index] == 0)
        {
            createL1Zombies(index);
        }
        else
        {
            createL2_3Zombies(index);
        }
    }
    public bool waveCreateOver;
    public void onCreatorOver(int ID)
    {
        // Finishes only when no countdown is left and no spawner is still creating.
        if (isCreating)
        {
            return;
        }
        foreach (ZombieCreator creator in creatorList)
        {
            if (creator.isCreating)
            {
                return;
            }
        }
        waveCreateOver = true;
        isCreating = false;
    }
    void createL1Zombies(int index)
    {        
        // One count per car direction; each direction's integer value indexes this four-slot
        // array.
        int[] amounts = new int[4];

        if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
        {
            // With a clamped camera, directions outside the view start at 1000 so they lose to
            // visible directions, which start at 0.
            for (int i = 0; i < amounts.Length; i++)
            {
                amounts[i] = 1000;
            }
            for (int i = 0; i < MonoInstance<GameStateController>.instance.canLookDirections.Length; i++)
            {
                amounts[(int)MonoInstance<GameStateController>.instance.canLookDirections[i]] = 0;
            }
        }

        foreach (Zombie zombie in MonoInstance<ZombieListGetter>.instance.getAllZombies())
        {
            if (zombie.type == ObjectType.ZOMBIE_L1)
            {
                // Counts live L1 zombies by the direction of the spawner that made them, then adds
                // what each spawner will still create.
                amounts[(int) zombie.creator.toCarDirection]++;
            }
        }

       for (int i = 0; i < creatorList.Length; i++)
        {
            amounts[(int)creatorList[i].toCarDirection] += creatorList[i].getWillCreateAmounts();
        }

        int minAmounts = 1000;
        for (int i = 0; i < amounts.Length; i++)
        {
            if (amounts[i] < minAmounts)
            {
                minAmounts = amounts[i];
            }
        }

        List<CarDirection> minAmountsDirection = new List<CarDirection>();
        for (int i = 0; i < amounts.Length; i++)
        {
            // Any direction within 4 of the minimum qualifies, spreading L1 zombies: counts {2, 6,
            // 9, 1000} give minimum 2 and pick directions 0 and 1, since 6 - 2 = 4 but 9 - 2 = 7.
            if (amounts[i]-minAmounts < 5)
            {
                minAmountsDirection.Add((CarDirection)i);
            }
        }

        List<ZombieCreator> minAmountsCreator = new List<ZombieCreator>();
        for (int i = 0; i < creatorList.Length; i++)
        {
            for (int j = 0; j < minAmountsDirection.Count; j++)
            {
                if (creatorList[i].toCarDirection == minAmountsDirection[j])
                {
                    minAmountsCreator.Add(creatorList[i]);
                    break;
                }
            }
        }

        // One qualifying spawner is picked at random and given the group's type, sub-type
        // probabilities, amount and total creation time.
        minAmountsCreator[Random.Range(0, minAmountsCreator.Count)].createZombies(waveData.zombieTypeList[index], waveData.subZombieProbabilityList[index].ToArray(), waveData.amountsList[index], waveData.totalCreateTimeList[index]);
    }
    void createL2_3Zombies(int index)
    {        
        // Same counting as createL1Zombies, but over L2 and L3 zombies.
        int[] amounts = new int[4];
        if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
        {
            for (int i = 0; i < amounts.Length; i++)
            {
                amounts[i] = 1000;
            }
            for (int i = 0; i < MonoInstance<GameStateController>.instance.canLookDirections.Length; i++)
            {
                amounts[(int)MonoInstance<GameStateController>.instance.canLookDirections[i]] = 0;
            }
        }

        foreach (Zombie zombie in MonoInstance<ZombieListGetter>.instance.getAllZombies())
        {
            if (zombie.type == ObjectType.ZOMBIE_L2 || zombie.type == ObjectType.ZOMBIE_L3)
            {
                amounts[(int)zombie.creator.toCarDirection]++;
            }
        }

        for (int i = 0; i < creatorList.Length; i++)
        {
            amounts[(int)creatorList[i].toCarDirection] += creatorList[i].getWillCreateAmounts();
        }

        int minAmounts = 1000;
        for (int i = 0; i < amounts.Length; i++)
        {
            if (amounts[i] < minAmounts)
            {
                minAmounts = amounts[i];
            }
        }

        List<CarDirection> minAmountsDirection = new List<CarDirection>();
        for (int i = 0; i < amounts.Length; i++)
        {
            // Unlike L1 placement, only directions exactly at the minimum qualify: counts {2, 2,
            // 3, 1000} pick directions 0 and 1.
            if (amounts[i] == minAmounts)
            {
                minAmountsDirection.Add((CarDirection)i);
            }
        }

        List<ZombieCreator> minAmountsCreator = new List<ZombieCreator>();
        for (int i = 0; i < creatorList.Length; i++)
        {
            for (int j = 0; j < minAmountsDirection.Count; j++)
            {
                if (creatorList[i].toCarDirection == minAmountsDirection[j])
                {
                    minAmountsCreator.Add(creatorList[i]);
                    break;
                }
            }
        }

        minAmountsCreator[Random.Range(0, minAmountsCreator.Count)].createZombies(waveData.zombieTypeList[index], waveData.subZombieProbabilityList[index].ToArray(), waveData.amountsList[index], waveData.totalCreateTimeList[index]);
    }
}
