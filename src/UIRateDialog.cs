/*
 * Loads its layout through the creator and keeps the getter for UIBase, with a static instance for
 * other scripts. A click goes to UIBase first, and close then returns to the previous screen.
 */
using UnityEngine;

/// <summary>
/// Rating prompt opened after a won result when GameController.willAutoShowRateDialog is set;
/// its close button goes back to the result.
/// </summary>
public class UIRateDialog : UIBase
{
    public UIRateDialogGetter uiGetter;
    public static UIRateDialog instance;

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
        // Only the registered copy clears instance, so destroying a duplicate leaves it intact.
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
        GameObject ui = creator.createUI(transform, prefabName);
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UIRateDialogGetter>();
        }
    }

    public override void onButtonClick(MyButton bt)
    {
        // The base handler runs before the switch back, while this dialog is still the current
        // screen.
        base.onButtonClick(bt);
        if (bt == uiGetter.btClose)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
    }
}
