/// <summary>
/// Task counters of the highway run; there are no tasks to count yet, so the hooks do nothing.
/// </summary>
public class H_TaskSystem : MonoInstance<H_TaskSystem>
{
    public void onShoot()
    {
    }

    public void onUseHealthBag()
    {
    }
}
