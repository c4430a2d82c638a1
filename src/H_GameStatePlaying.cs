/*
 * Runs the highway in-play state, a singleton with a private constructor. Pressing and releasing
 * the left and right buttons sets the car's isLeftBtDown and isRightBtDown flags, which enter
 * clears. Clicks handle pause, speed-up, health bags, firing and the OK and Cancel of a confirm
 * dialog. A speed-up with no boost stored pauses the game behind that dialog. The back and home
 * keys close whichever overlay is open or move to the pause state.
 */
using UnityEngine;


/// <summary>
/// 公路车游戏状态的进行状态（游戏进行中）
/// </summary>
public class H_GameStatePlaying : State<H_GameStateController>
{
    /// <summary>
    /// 单例对象
    /// </summary>
    private static H_GameStatePlaying instance;

    private H_GameStatePlaying()
    {
    }

    /// <summary>
    /// 获取单例的方法
    /// </summary>
    /// <returns></returns>
    public static H_GameStatePlaying getInstance()
    {
        if (instance == null)
        {
            instance = new H_GameStatePlaying();
        }
        return instance;
    }
    int countTouch;
    float preTouchTime;
    /// <summary>
    /// 进入的时候调用一次
    /// </summary>
    /// <param name="owner"></param>
    public override void enter(H_GameStateController owner)
    {
        // Both flags are cleared on every entry because a button held when the game paused may be
        // released in another state, whose onButtonUp ignores it, leaving the flag stuck true.
        countTouch = 0;
        MonoInstance<H_Car>.instance.isLeftBtDown = false;
        MonoInstance<H_Car>.instance.isRightBtDown = false;
    }

    #region IMessageCtrl Members

    /// <summary>
    /// 收到消息的时候调用
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="telegram"></param>
    public override void onMessage(H_GameStateController owner, Telegram telegram)
    {

    }

    #endregion

    #region IButtonCtrl Members

    /// <summary>
    /// 按下的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonDown(H_GameStateController owner, MyButton bt)
    {
        if (bt == H_UIPlaying.instance.uiGetter.btLeft)
        {
            MonoInstance<H_Car>.instance.isLeftBtDown = true;
        }
        else if (bt == H_UIPlaying.instance.uiGetter.btRight)
        {
            MonoInstance<H_Car>.instance.isRightBtDown = true;
        }
    }
    /// <summary>
    /// 抬起的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonUp(H_GameStateController owner, MyButton bt)
    {
        if (bt == H_UIPlaying.instance.uiGetter.btLeft)
        {
            MonoInstance<H_Car>.instance.isLeftBtDown = false;
        }
        else if (bt == H_UIPlaying.instance.uiGetter.btRight)
        {
            MonoInstance<H_Car>.instance.isRightBtDown = false;
        }
    }
    /// <summary>
    /// 点击的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonClick(H_GameStateController owner, MyButton bt)
    {
        if (bt == H_UIPlaying.instance.uiGetter.btPause)
        {
            // The state changes first, so the pause state's enter stops time before the pause UI
            // is shown.
            owner.stateMachine.changeState(H_GameStatePause.getInstance());
            MonoInstance<UISwitcher>.instance.changeUI(UIPause.instance);
        }
        else if (bt == H_UIPlaying.instance.uiGetter.btSpeedUp)//SpeedMeter的点击事件
        {
            // If canSpeedUp allows it, a stored boost (currentSpeedUp above 0) is used at once;
            // with none, a purchase confirmation opens and the game pauses, and the answer arrives
            // later as btOk or btCancel.
            if (MonoInstance<H_Car>.instance.canSpeedUp())
            {
                if (MonoInstance<H_Car>.instance.currentSpeedUp > 0)
                {
                    MonoInstance<H_Car>.instance.speedUp();
                }
                else
                {
                    owner.showSpeedUpPurcaseSure();
                    owner.pauseGame();
                }
            }
        }
        else if (bt == H_UIPlaying.instance.uiGetter.btHealthAdd)
        {
            // A bag is spent only when the car is damaged; an undamaged car keeps it. With no bags
            // the item store dialog opens instead. The shown count adds the run's pending
            // healthBagsAdd, so 2 stored plus 1 pending shows 3.
            if (GameData.healthBags >= 1)
            {
                if (MonoInstance<H_Car>.instance.hasDamaged())
                {
                    GameData.healthBags--;
                    H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + owner.healthBagsAdd);
                    MonoInstance<H_Car>.instance.addHealth(100);
                    MonoInstance<H_TaskSystem>.instance.onUseHealthBag();
                }
            }
            else
            {
                UIItemStoreDialog.instance.showItemDialog(ItemType.HEALTH_BAG);
            }
        }
        else if (bt == UISureDialog.instance.uiGetter.btOk)
        {
            // Confirmed speed-up purchase: with money 500 and price 200, 300 remains, 100 boost is
            // added, play resumes, the dialog closes and buySpeedUpCount goes up. When money is
            // short, the store opens as a dialog on top and the game stays paused.
            int price = owner.getSpeedUpPrice();
            if (GameData.money >= price)
            {
                GameData.money -= price;
                MonoInstance<H_Car>.instance.addSpeedUp(100);
                owner.resumeGame();
                MonoInstance<UISwitcher>.instance.backToLastUI();
                owner.buySpeedUpCount++;
            }
            else
            {
                UIStore.instance.isDialog = true;
                UIStore.instance.refreshMoney(GameData.money);
                MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);

            }
        }
        else if (bt == UISureDialog.instance.uiGetter.btCancel)
        {
            // Declining the purchase resumes play and closes the dialog without charging.
            owner.resumeGame();
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        else if (bt == H_UIPlaying.instance.uiGetter.btFire)
        {
            // startShoot returns false while a burst is still running, so the flash progress is
            // stopped only when a new burst actually begins.
            if (MonoInstance<H_Gun>.instance.startShoot())
            {
                H_UIPlaying.instance.stopFlashProgress();
            }
        }
    }
    /// <summary>
    /// Android返回键
    /// </summary>
    /// <param name="owner"></param>
    public override bool onBackPress(H_GameStateController owner)
    {
        // With the item store open, back pops one screen; the flag is cleared and play resumes
        // only once the playing UI is on top again, so nested screens take several presses.
        if (owner.isShowItemStore)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
            if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == H_UIPlaying.instance)
            {
                owner.isShowItemStore = false;
                owner.resumeGame();
            }
        }
        else
        {
            // A confirm dialog on top is handled like Cancel; the store on top is popped back to
            // the dialog while the game stays paused; otherwise back pauses, unless the run has
            // ended (hasOver).
            if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UISureDialog.instance)
            {
                owner.resumeGame();
                MonoInstance<UISwitcher>.instance.backToLastUI();
            }
            else if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UIStore.instance)
            {
                MonoInstance<UISwitcher>.instance.backToLastUI();
            }
            else
            {
                if (!owner.hasOver)
                {
                    owner.stateMachine.changeState(H_GameStatePause.getInstance());
                    MonoInstance<UISwitcher>.instance.changeUI(UIPause.instance);
                }
            }

        }
        // Returning true reports the back key as handled here, so it does not leave the game.
        return true;
    }
    /// <summary>
    /// Home键调用这个方法 
    /// </summary>
    /// <param name="owner"></param>
    public override void onHomePress(H_GameStateController owner)
    {
        // The home key pauses without the hasOver check that the back key makes.
        owner.stateMachine.changeState(H_GameStatePause.getInstance());
        MonoInstance<UISwitcher>.instance.changeUI(UIPause.instance);
    }
    #endregion

    #region IUpdate Members
    /// <summary>
    /// 每帧调用
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="deltaTime"></param>
    public override void update(H_GameStateController owner, float deltaTime)
    {
        if (owner.isPauseGame)
            return;

    }
    #endregion
}
