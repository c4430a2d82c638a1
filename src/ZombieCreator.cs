using UnityEngine;

public class ZombieCreator : MonoBehaviour
{
    public int ID; public bool isCreating; public CarDirection toCarDirection;
    public int getWillCreateAmounts() { return 0; }
    public void createZombies(int zombieType, float[] subZombieProbability, int amounts, float totalCreateTime) { }
}
