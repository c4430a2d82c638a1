using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While the run is played, creates attack and bonus zombies ahead of the car from two pools and
/// keeps the ones in use in lists the gun aims from; dead or passed zombies go back to their pool.
/// The scene's bonus boxes start where the scene holds them and come again ahead once passed.
/// </summary>
public class H_ZombieCreator : MonoInstance<H_ZombieCreator>
{
    public GameObject attackZombiePrefab;
    public GameObject bonusZombiePrefab;
    public List<H_Zombie> usingAttackZombieList = new List<H_Zombie>();
    public List<H_Zombie> usingBonusZombieList = new List<H_Zombie>();
    private List<H_Zombie> freeAttackZombieList = new List<H_Zombie>();
    private List<H_Zombie> freeBonusZombieList = new List<H_Zombie>();
    /// <summary>
    /// Seconds between two zombies, the chance that one is a bonus zombie, and where they appear.
    /// </summary>
    public float createInterval = 1.5f;
    public float probabilityBonus = 0.25f;
    public float createZ = 110;
    public float roadHalfWidth = 4;
    public H_BonusBox[] bonusBoxes;
    private float timeFlag;

    void Start()
    {
        foreach (H_BonusBox box in bonusBoxes)
        {
            box.show(box.transform.position);
        }
    }

    void Update()
    {
        // Pause stops time; revive, result and prepare stop creating here.
        if (!H_GameStateController.instance.stateMachine.isInState(H_GameStatePlaying.getInstance()))
            return;
        foreach (H_BonusBox box in bonusBoxes)
        {
            if (!box.gameObject.active)
            {
                box.show(new Vector3(Random.Range(-roadHalfWidth, roadHalfWidth), box.transform.position.y, createZ));
            }
        }
        timeFlag += Time.deltaTime;
        if (timeFlag > createInterval)
        {
            timeFlag = 0;
            create(Random.value < probabilityBonus, new Vector3(Random.Range(-roadHalfWidth, roadHalfWidth), 0, createZ));
        }
    }

    public H_Zombie create(bool isBonus, Vector3 pos)
    {
        List<H_Zombie> freeList = isBonus ? freeBonusZombieList : freeAttackZombieList;
        H_Zombie zombie;
        if (freeList.Count > 0)
        {
            zombie = freeList[freeList.Count - 1];
            freeList.RemoveAt(freeList.Count - 1);
        }
        else
        {
            GameObject _zombie = Instantiate(isBonus ? bonusZombiePrefab : attackZombiePrefab) as GameObject;
            _zombie.transform.parent = transform;
            zombie = _zombie.GetComponent<H_Zombie>();
        }
        (isBonus ? usingBonusZombieList : usingAttackZombieList).Add(zombie);
        zombie.show(pos);
        return zombie;
    }

    public void recycle(H_Zombie zombie)
    {
        // Bullets flying to it are its children and go off with it.
        zombie.gameObject.SetActiveRecursively(false);
        if (zombie.isBonusZombie)
        {
            usingBonusZombieList.Remove(zombie);
            freeBonusZombieList.Add(zombie);
        }
        else
        {
            usingAttackZombieList.Remove(zombie);
            freeAttackZombieList.Add(zombie);
        }
    }

    public void destroyAll()
    {
        while (usingAttackZombieList.Count > 0)
            recycle(usingAttackZombieList[0]);
        while (usingBonusZombieList.Count > 0)
            recycle(usingBonusZombieList[0]);
    }
}
