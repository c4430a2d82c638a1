using UnityEngine;

/// <summary>
/// Tutorial hooks the scenes call; there is no tutorial content, so nothing reacts to them yet.
/// </summary>
public class TutorialController : MonoInstance<TutorialController>
{
    public void onGunnerCarDamage(float healthRatio)
    {
    }

    public void onGunnerCameraLookDirection(Transform camera)
    {
    }

    public void onGameComplete()
    {
    }

    public void onCarportEnter()
    {
    }

    public void onCarportCanPlay()
    {
    }

    public void onRocketViewEnter()
    {
    }
}
