using UnityEngine;

/// <summary>
/// Scene references for the complete screen; animResult holds the result clip that counts the coins
/// up.
/// </summary>
public class UIGameCompleteGetter : MonoBehaviour
{
    public MyButton btRetry, btNext, btLottery;
    public Animation animResult;
    public GUIText txtMoney, txtUnlockHint;
}
