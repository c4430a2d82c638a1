using UnityEngine;

/// <summary>
/// Scene references for the shared head: back and store buttons, the coin balance and the ad button.
/// </summary>
public class UIHeadGetter : MonoBehaviour
{
    public MyButton btBack;
    public MyButton btStore;
    public GUIText txtMoney;
    public MyButton btUnityAds;
}
