using UnityEngine;

public class H_TaskSystem : MonoInstance<H_TaskSystem> { public void onShoot() { } public void onUseHealthBag() { } }
