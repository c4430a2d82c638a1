using UnityEngine;

/// <summary>
/// Scene references for the lottery screen: the back button and the wheel.
/// </summary>
public class UILotteryGetter : MonoBehaviour
{
    public MyButton btBack;
    public RotateTable rotateTable;
}
