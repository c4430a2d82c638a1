using UnityEngine;

/// <summary>
/// Dialog over the highway HUD that sells an item for coins while the run is paused; health bags are
/// the only item.
/// </summary>
public class UIItemStoreDialog : UIBase
{
    public UIItemStoreDialogGetter uiGetter;
    /// <summary>
    /// Coins for one health bag.
    /// </summary>
    public int healthBagPrice = 200;

    public static UIItemStoreDialog instance;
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
        GameObject ui = creator.createUI(transform, prefabName);
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UIItemStoreDialogGetter>();
        }
    }

    /// <summary>
    /// Marks the store open and pauses the run; the playing state's back handling closes it.
    /// </summary>
    public void showItemDialog(ItemType item)
    {
        H_GameStateController.instance.isShowItemStore = true;
        H_GameStateController.instance.pauseGame();
        MonoInstance<UISwitcher>.instance.changeUI(this);
        uiGetter.txtPrice.text = healthBagPrice.ToString();
        uiGetter.txtMoney.text = GameData.money.ToString();
    }

    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        if (bt == uiGetter.btBuy)
        {
            if (GameData.money >= healthBagPrice)
            {
                GameData.money -= healthBagPrice;
                GameData.healthBags++;
                uiGetter.txtMoney.text = GameData.money.ToString();
                H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + H_GameStateController.instance.healthBagsAdd);
            }
        }
        else if (bt == uiGetter.btBack)
        {
            // Same as the back key, so the run resumes once the HUD is on top again.
            H_GameStateController.instance.stateMachine.handleBackPress();
        }
    }
}
