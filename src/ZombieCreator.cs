using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spawn point on one side of the car. Each createZombies call runs as its own task, creating
/// its zombies one by one at even intervals, the first at once; when the last task is done the
/// creator tells ZombieWave.
/// </summary>
public class ZombieCreator : MonoBehaviour
{
    public int ID;
    public bool isCreating;
    public CarDirection toCarDirection;

    class CreateTask
    {
        public ObjectType type;
        public float[] subZombieProbability;
        public int amounts;
        public float interval;
        public float timeFlag;
    }
    List<CreateTask> taskList = new List<CreateTask>();

    /// <summary>
    /// Zombies of every type this creator still has to create.
    /// </summary>
    public int getWillCreateAmounts()
    {
        int amounts = 0;
        foreach (CreateTask task in taskList)
        {
            amounts += task.amounts;
        }
        return amounts;
    }

    public void createZombies(int zombieType, float[] subZombieProbability, int amounts, float totalCreateTime)
    {
        CreateTask task = new CreateTask();
        task.type = (ObjectType)zombieType;
        task.subZombieProbability = subZombieProbability;
        task.amounts = amounts;
        task.interval = totalCreateTime / amounts;
        task.timeFlag = task.interval;
        taskList.Add(task);
        isCreating = true;
    }

    void Update()
    {
        // Spawning freezes with ZombieWave's start delays.
        if (MonoInstance<GameStateController>.instance.isPauseCreateZombie || MonoInstance<GameStateController>.instance.hasOver)
        {
            return;
        }
        for (int i = taskList.Count - 1; i >= 0; i--)
        {
            CreateTask task = taskList[i];
            task.timeFlag += Time.deltaTime;
            if (task.timeFlag >= task.interval)
            {
                task.timeFlag = 0;
                createZombie(task.type, getSubKind(task.subZombieProbability));
                task.amounts--;
                if (task.amounts <= 0)
                {
                    taskList.RemoveAt(i);
                }
            }
        }
        if (isCreating && taskList.Count == 0)
        {
            isCreating = false;
            MonoInstance<ZombieWave>.instance.onCreatorOver(ID);
        }
    }

    void createZombie(ObjectType type, int subKind)
    {
        GameObject go = MonoInstance<FactoryController>.instance.create(type, transform.position);
        go.GetComponent<Zombie>().show(this, subKind);
        ZombieWave wave = MonoInstance<ZombieWave>.instance;
        wave.hasCreatedAmounts++;
        UIPlaying.instance.refreshWaveProgress(wave.currentWaveTotal, wave.currentWaveAmounts, wave.hasCreatedAmounts);
    }

    /// <summary>
    /// Draws a sub-kind index; the probabilities add up to 1.
    /// </summary>
    static int getSubKind(float[] probabilities)
    {
        float value = Random.value;
        for (int i = 0; i < probabilities.Length - 1; i++)
        {
            value -= probabilities[i];
            if (value < 0)
            {
                return i;
            }
        }
        return probabilities.Length - 1;
    }
}
