using UnityEngine;

public static class EventManager
{
    public delegate void ZombieDieEvent(Zombie zombie);    // delegate name is a placeholder
    public static void registerZombieDieEvent(ZombieDieEvent handler) { }
}
