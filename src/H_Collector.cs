using UnityEngine;

/// <summary>
/// The collect bar the gun fires from: full at the start, refilling while the run is played and
/// flashing on the HUD each time it becomes full. It also counts the zombies killed in the run.
/// </summary>
public class H_Collector : MonoInstance<H_Collector>
{
    /// <summary>
    /// The bar, 0 (empty) to 1 (full), and how much of it comes back per second.
    /// </summary>
    public float collectValue = 1;
    public float refillSpeed = 0.05f;
    public int totalKilledZombieCount;
    private bool isFull;

    void Update()
    {
        if (!H_GameStateController.instance.stateMachine.isInState(H_GameStatePlaying.getInstance()))
            return;
        collectValue = Mathf.Min(1, collectValue + refillSpeed * Time.deltaTime);
        // The flash starts once per filling (also at the start); Fire stops it.
        if (collectValue >= 1 && !isFull)
        {
            isFull = true;
            H_UIPlaying.instance.flashProgress();
        }
        H_UIPlaying.instance.refreshProgress(collectValue);
    }

    /// <summary>
    /// Takes amount from the bar; true once it is empty.
    /// </summary>
    public bool useCollect(float amount)
    {
        isFull = false;
        collectValue -= amount;
        if (collectValue <= 0.001f)
        {
            collectValue = 0;
            return true;
        }
        return false;
    }
}
