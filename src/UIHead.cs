using UnityEngine;

/// <summary>
/// Shared head bar over the garage screens: back and store buttons, the coin balance and the ad
/// button. It is shown at start and stays up while the screens under it switch.
/// </summary>
public class UIHead : UIBase
{
    public UIHeadGetter uiGetter;
    public int money;
    public bool isShowUnityAds;

    public static UIHead instance;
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

    void Start()
    {
        base.Start();
        isShowUnityAds = GameController.isUnityAds && Platform.checkAdsCanShow();
        showImp();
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
            uiGetter = ui.GetComponent<UIHeadGetter>();
        }
    }

    public override void onButtonClick(MyButton bt)
    {
        // The scene's handler runs first, so it still sees the screen that Back leaves.
        base.onButtonClick(bt);
        if (bt == uiGetter.btBack)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
    }

    /// <summary>
    /// Showing activates the whole layout, so the cached balance and ad button state are applied
    /// again.
    /// </summary>
    public override void showImp()
    {
        base.showImp();
        refreshMoney(money);
        ResetUnityAdsBtn(isShowUnityAds);
    }

    public void refreshMoney(int _money)
    {
        money = _money;
        // Only the value is stored while the UI is not built; showImp applies it.
        if (uiGetter != null)
        {
            uiGetter.txtMoney.text = money.ToString();
        }
    }

    public void ResetUnityAdsBtn(bool canShow)
    {
        isShowUnityAds = canShow;
        if (uiGetter != null)
        {
            uiGetter.btUnityAds.gameObject.SetActiveRecursively(canShow);
        }
    }
}
