using UnityEngine;

public class InfoHintController : MonoInstance<InfoHintController> { public void showFinalWave() { } public void showWaveComing(int waveNumber) { } }
