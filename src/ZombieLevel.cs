using UnityEngine;

public class ZombieLevel : MonoInstance<ZombieLevel> { public bool isFinnalWave; public int waveIndex; public void init() { } public void onWaveEnd() { } }
