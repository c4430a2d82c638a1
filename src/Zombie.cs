using UnityEngine;

public class Zombie : MonoBehaviour
{
    public ObjectType type; public ZombieCreator creator; public ZombiePathHelper pathHelper;
    public bool hasArriveCar, hasWarning, isBonusZombie;
    public Vector3 getPos() { return Vector3.zero; }
}
