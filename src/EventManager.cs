/// <summary>
/// Game events between scene objects. Handlers belong to the scene that registered them:
/// ZombieListGetter clears them when its scene goes.
/// </summary>
public static class EventManager
{
    public delegate void ZombieDieEvent(Zombie zombie);

    static ZombieDieEvent zombieDieEvent;

    public static void registerZombieDieEvent(ZombieDieEvent handler)
    {
        zombieDieEvent += handler;
    }

    public static void onZombieDie(Zombie zombie)
    {
        if (zombieDieEvent != null)
        {
            zombieDieEvent(zombie);
        }
    }

    public static void clear()
    {
        zombieDieEvent = null;
    }
}
