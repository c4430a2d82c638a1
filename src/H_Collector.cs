using UnityEngine;

public class H_Collector : MonoInstance<H_Collector> { public int totalKilledZombieCount; public bool useCollect(float amount) { return false; } }
