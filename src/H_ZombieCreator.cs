using System.Collections.Generic;
using UnityEngine;

public class H_ZombieCreator : MonoInstance<H_ZombieCreator> { public List<H_Zombie> usingAttackZombieList, usingBonusZombieList; public void destroyAll() { } }
