/*
 * Dialog offering to buy an item now instead of unlocking it through a mission. showDialog stores
 * the mission, both prices and the callback and asks the screen switcher to open the dialog; show
 * then writes the title from those stored values.
 */
using UnityEngine;

public class P_UIUnlockBuyDialog : UIDialogBase
{
    public new P_UIUnlockBuyDialogGetter uiGetter;

    /// <summary>
    /// Set by showDialog and read by refreshTitle.
    /// </summary>
    int unlockMission;
    int price;
    int oldPrice;

    MyButton.ButtonEvent sureEvent;
    MyButton.ButtonEvent cancelEvent;

    public static P_UIUnlockBuyDialog instance;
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
        GameObject uiGo = creator.createUI(transform, prefabName);
        if (uiGo != null)
        {
            uiGetter = uiGo.GetComponent<P_UIUnlockBuyDialogGetter>();
        }
    }

    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        // Null callbacks are ignored.
        if (bt == uiGetter.btLater)
        {
            if (cancelEvent != null)
                cancelEvent(bt);
        }
        else if (bt == uiGetter.btUnlock_Buy)
        {
            if (sureEvent != null)
                sureEvent(bt);
        }
    }

    public override void show()
    {
        base.show();
        refreshTitle();
    }

    public void showDialog(int _unlockMission, int _price, int _oldPrice, MyButton.ButtonEvent e)
    {
        // Both buttons call the same delegate, which receives the pressed button so it can tell
        // buy from later.
        sureEvent = e;
        cancelEvent = e;
        unlockMission = _unlockMission;
        price = _price;
        oldPrice = _oldPrice;
        MonoInstance<UISwitcher>.instance.changeUI(this);
    }

    void refreshTitle()
    {
        // Skipped while the screen has not been created.
        if (uiGetter != null)
        {
            uiGetter.txtUnlock_BuyTitle.text = "Complete Mission " + unlockMission + " to purchase.\nYou can get it immediately with\n" + price + " (original: " + oldPrice + ")";
        }
    }
}
