/*
 * Holds one MyButton reference, btClose, for other code to read.
 */
using UnityEngine;

public class UIRateDialogGetter : MonoBehaviour
{
    public MyButton btClose;
}
