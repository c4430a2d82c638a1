using System.Collections.Generic;
using UnityEngine;

public class ZombieListGetter : MonoInstance<ZombieListGetter> { public List<Zombie> currentZombies; public List<Zombie> getAllZombies() { return null; } }
