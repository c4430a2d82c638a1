/*
 * Holds the confirm dialog's OK and Cancel buttons and its description label.
 */
using UnityEngine;

public class UISureDialogGetter : MonoBehaviour
{
    public  MyButton btOk;
    public  MyButton btCancel;
    public GUIText  txtDescribe;	
}
