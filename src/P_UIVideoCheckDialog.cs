/*
 * Singleton dialog that stores a callback for its OK button and opens through UISwitcher. Each
 * time it hides, it adds 300 to the player's money, saves, refreshes the header and, when Unity
 * Ads is on, resets the header's ads button from Platform.checkAdsCanShow.
 */
using UnityEngine;

public class P_UIVideoCheckDialog : UIDialogBase
{

    public P_UIVideoCheckDialogGetter uiGetter;
    private MyButton.ButtonEvent okEvent;


    public static P_UIVideoCheckDialog instance;

    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            UnityEngine.Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    protected void OnDestroy()
    {
        if (instance == this) instance = null;
    }
    protected override UnityEngine.MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    protected override void internalCreateUI()
    {
    }

    /// <summary>
    /// The stored callback runs only for btOk, and only if showDialog supplied one.
    /// </summary>
    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        if (bt == uiGetter.btOk && okEvent != null)
        {
            okEvent(bt);
        }
    }

    public override void show()
    {
        base.show();
    }

    public void showDialog(MyButton.ButtonEvent e)
    {
        okEvent = e;
        MonoInstance<UISwitcher>.instance.changeUI(this);
    }

    public override void hide()
    {
        base.hide();
        GameData.money += 300;
        GameData.saveAllData();
        UIHead.instance.refreshMoney(GameData.money);



        if (GameController.isUnityAds)
        {
            UIHead.instance.ResetUnityAdsBtn(Platform.checkAdsCanShow());
        }




    }
}
