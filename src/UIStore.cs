/*
 * The store screen, kept as a single static instance, built from its prefab through the inherited
 * creator and driven through UIStoreGetter's widgets. The back button returns through UISwitcher,
 * each buy button passes its array index to GameController.buyMoney, and the coin labels are
 * filled from Platform.COINS_ADD at init. Showing and hiding also toggle the platform feature view
 * and bring up the head bar.
 */
using UnityEngine;

public class UIStore : UIBase
{
    public UIStoreGetter uiGetter;
    public int money;

    public static UIStore instance;
    protected void Awake()
    {
        // A second copy only logs a warning; the first stays registered and the newcomer keeps
        // running.
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    protected void OnDestroy()
    {
        // Only the registered copy clears the static, so destroying a duplicate leaves the first
        // in place.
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
            uiGetter = ui.GetComponent<UIStoreGetter > ();
        }
    }

    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        // uiGetter must have been created before any click arrives.
        if (bt == uiGetter.btBack)
        {
            UISwitcher.instance.backToLastUI();
        }
        else
        {
            for (int i = 0; i < uiGetter.btBuyList.Length; i++)
            {
                if (bt == uiGetter.btBuyList[i])
                {
                    GameController.buyMoney(i);
                    // Stops at the first match, so button i always buys pack i.
                    break;
                }
            }
        }
    }

    protected override void onInternalUIInit()
    {
        base.onInternalUIInit();
        for (int i = 0; i < uiGetter.txtMoneyAddList.Length; i++)
        {
            // COINS_ADD needs at least as many entries as there are labels.
            uiGetter.txtMoneyAddList[i].text = Platform.COINS_ADD[i].ToString ();
        }
    }

    public override void show()
    {
        base.show();
        refreshMoney(money);
        Platform.showFeatureView();
        if (UIHead.instance!=null&&uiGetter.ojHead!=null)
        {
            uiGetter.ojHead.SetActiveRecursively (false);
        }
    }

    /// <summary>
    /// 立即返回显示画面，不执行动画
    /// </summary>
    public override void showImp()
    {
        base.showImp();
        if (UIHead.instance != null)
        {
            UIHead.instance.setUIDepth(uiDepth + 10);
            UIHead.instance.showImp();
            UIHead.instance.acceptInput();
        }
    }

    public override void hide()
    {
        base.hide();
        Platform.hideFeatureView();
    }

    public override void hideImp()
    {
        base.hideImp();
        // The head bar is hidden only when the main menu's UI object is active; otherwise it stays
        // up.
        if (UIMainMenu.instance!=null&&UIHead.instance!=null&&UIMainMenu.instance.uiGetter.gameObject.active)
        {
            UIHead.instance.hideImp();
        }
    }

    public void refreshMoney(int _money)
    {
        // The value is stored even when the UI is not built yet, and show writes it to the label
        // later.
        this.money = _money;
        if (uiGetter != null && uiGetter.txtMoney != null)
        {
            uiGetter.txtMoney.text = money.ToString();
        }
    }
}
