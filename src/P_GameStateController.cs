/*
 * Drives the carport scene. Start wires the purchase callback, selects the car switcher, opens the
 * carport screen, registers a handler for the head bar's buttons and tells the tutorial the
 * carport was entered. The upgrade buttons call setSwitchType and showCurrentFeature to route car,
 * gun or rocket browsing to the matching switcher. The Escape key and the back button both load
 * the menu scene only when no screen change is running and the switcher cannot go back further.
 */
using UnityEngine;

public class P_GameStateController : MonoInstance<P_GameStateController>
{
    public UIHead uiHead;

    public P_CarSwitcher carSwitcher;
    public P_WeaponSwitcher gunSwitcher;
    public P_WeaponSwitcher rocketSwitcher;

    public P_SwitcherBase curerntSwitcher;

    public int currentPrice;
    public bool isCurrentUnlocked = true;
    /// <summary>
    /// Holds the delegate that Start registers with the head bar.
    /// </summary>
    MyButton.ButtonEvent onBtClick;

    public bool isLockBackButton = false;
    void Start()
    {
        isCurrentUnlocked = true;
        UIHead.instance.refreshMoney(GameData.money);
        GameController.onBuyMoney = onBuyMoney;

        curerntSwitcher = carSwitcher;

        MonoInstance<UISwitcher>.instance.initUI(P_UICarport.instance);

        onBtClick = onButtonClick;
        uiHead.registerExternalButtonEvent(onBtClick, null, null);

        MonoInstance<TutorialController>.instance.onCarportEnter();
    }

    void OnDestroy()
    {
        base.OnDestroy();
        // Clears the static purchase callback so GameController no longer calls into this
        // destroyed controller.
        GameController.onBuyMoney = null;     
    }

    // Update is called once per frame
    void Update()
    {
        if (!isLockBackButton)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // On the upgrade screen the selection is checked before leaving it.
                if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == P_UIUpgrade.instance)
                {
                    P_UIUpgrade.instance.checkSelectResult();
                }
                // Escape first tries to step back one screen and considers the menu only when that
                // fails; the back button skips this step.
                if (!MonoInstance<UISwitcher>.instance.backToLastUI())
                {
                    if (!MonoInstance<UISwitcher>.instance.isUIChanging && !MonoInstance<UISwitcher>.instance.canBackTo())
                        GameController.loadMenuScene();
                }
            }
        }
    }

    void onButtonClick(MyButton bt)
    {
        if (bt == uiHead.uiGetter.btBack)
        {
            if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == P_UIUpgrade.instance)
            {
                P_UIUpgrade.instance.checkSelectResult();
            }
            if (!MonoInstance<UISwitcher>.instance.isUIChanging && !MonoInstance<UISwitcher>.instance.canBackTo())
                GameController.loadMenuScene();
        }
        else if (bt == uiHead.uiGetter.btStore)
        {
            if (MonoInstance<UISwitcher>.instance.getCurrentUI(false) != UIStore.instance)
                MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);
        }
    }



    public void setSwitchType(int type)
    {
        switch (type)
        {
            // Types 0, 1 and 2 pick the car, gun and rocket switchers; any other value keeps the
            // current one, which still receives onEnter.
            case 0:
                curerntSwitcher = carSwitcher;
                break;
            case 1:
                curerntSwitcher = gunSwitcher;
                break;
            case 2:
                curerntSwitcher = rocketSwitcher;
                break;
        }
        if (curerntSwitcher != null)
        {
            curerntSwitcher.onEnter();
        }
    }

    public void showCurrentFeature()
    {
        if (curerntSwitcher != null)
        {
            curerntSwitcher.showFeature();
        }
    }

    public void hideCurrentFeature()
    {
        if (curerntSwitcher != null)
        {
            curerntSwitcher.hideFeature();
        }
    }

    public void onBuyMoney(int _money)
    {
        // Adds the bought amount, then redraws the head bar so the shown money matches GameData.
        GameData.money += _money;
        UIHead.instance.refreshMoney(GameData.money);
        MonoInstance<AudioController>.instance.play(AudioType.GET_MONEY);
    }

    void OnApplicationFocus(bool focus)
    {
        // Saves on both focus gain and focus loss.
        GameData.saveAllData();
    }
}
