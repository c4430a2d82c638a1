/*
 * Holds the video dialog's OK button for P_UIVideoCheckDialog.
 */
using UnityEngine;

public class P_UIVideoCheckDialogGetter : MonoBehaviour {
    public MyButton btOk;
}
