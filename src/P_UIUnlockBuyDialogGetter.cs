/*
 * References to the dialog's buy and later buttons and its title text.
 */
using UnityEngine;

public class P_UIUnlockBuyDialogGetter : MonoBehaviour
{
    public MyButton btUnlock_Buy;
    public MyButton btLater;

    public GUIText txtUnlock_BuyTitle;
}
