using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The zombies in play: a zombie adds itself when created and removes itself when it dies.
/// </summary>
public class ZombieListGetter : MonoInstance<ZombieListGetter>
{
    public List<Zombie> currentZombies = new List<Zombie>();

    /// <summary>
    /// Every zombie alive now; dead ones have already left the list.
    /// </summary>
    public List<Zombie> getAllZombies()
    {
        return currentZombies;
    }

    /// <summary>
    /// The die event's handlers are this scene's objects, so they go with it.
    /// </summary>
    void OnDestroy()
    {
        base.OnDestroy();
        EventManager.clear();
    }
}
