/*
 * Scene references for the limited-time offer dialog: only its close button.
 */
using UnityEngine;

public class UILimitedTimeOfferDialogGetter : MonoBehaviour
{
    public MyButton btClose;
}
