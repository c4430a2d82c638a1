/*
 * A confirm dialog kept as a single static instance. showSureDialog switches to it through
 * UISwitcher, sets its text and stores a callback. Every button click is then forwarded to that
 * callback with the clicked button, so the caller tells btOk from btCancel itself.
 */
using UnityEngine;

public class UISureDialog : UIDialogBase
{
    public UISureDialogGetter uiGetter;
    MyButton.ButtonEvent btEvent;

    public static UISureDialog instance;
    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    protected void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    protected override void internalCreateUI()
    {
        GameObject ui=creator.createUI(transform, prefabName);
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UISureDialogGetter>();
        } 
    }

    public override void hide()
    {
        base.hide();
    }

    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        if (btEvent!=null)
        {
            btEvent(bt);
        }
    }

    public void showSureDialog(string strDescribe,MyButton.ButtonEvent e,bool _isDialog)
    {
        // Set before changeUI, which reads isDialog to take the overlay path that leaves the
        // screen below shown but blocked.
        isDialog=_isDialog;
        UISwitcher.instance.changeUI(this);
        // uiGetter must already exist here; the text and callback are set even if changeUI
        // returned early because another switch was running.
        uiGetter.txtDescribe.text = strDescribe;
        btEvent = e; 
    }
}
