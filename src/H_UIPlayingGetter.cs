using UnityEngine;

/// <summary>
/// Scene references for the highway HUD: the driving buttons, the health-bag counter and the collect
/// bar with its flash.
/// </summary>
public class H_UIPlayingGetter : MonoBehaviour
{
    public MyButton btLeft, btRight, btPause, btSpeedUp, btHealthAdd, btFire;
    public GUIText txtHealthBagNum;
    public GUITexture texProgress;
    public GUITexture texProgressFlash;
}
