using UnityEngine;

public class ZombieWaveData
