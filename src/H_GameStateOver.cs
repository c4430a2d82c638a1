/*
 * Runs the highway mode's end-of-run state, shared through getInstance. On entry it adds the run's
 * reward counts held on the owner to GameData, saves, clears zombies and counts game overs, so
 * that a second, smaller full-screen ad also plays on every second one. Clicks are handled by
 * whichever result screen has a uiGetter set: the complete screen offers retry, next and lottery,
 * and the failed screen offers exit, continue and restart. After a passed level, each frame waits
 * for a full press and release, which finishes the result animation and may open a limited-time
 * offer or rate dialog.
 */
using UnityEngine;
using System;

/// <summary>
/// 公路车游戏状态的游戏结束状态
/// </summary>
public class H_GameStateOver : State<H_GameStateController>
{
    /// <summary>
    /// 单例对象
    /// </summary>
    private static H_GameStateOver instance;
    /// <summary>
    /// 获取单例对象的方法
    /// </summary>
    /// <returns></returns>
    public static H_GameStateOver getInstance()
    {
        if (instance == null)
        {
            instance = new H_GameStateOver();
        }
        return instance;
    }
    /// <summary>
    /// Set when a press starts while the result is still playing, so only a release that follows a
    /// press made in this state counts as a tap; enter clears it because the shared instance keeps
    /// the value from an earlier run.
    /// </summary>
    private bool hasTouchEnter;
    /// <summary>
    /// 进入的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    public override void enter(H_GameStateController owner)
    {
        // The owner's per-run reward counts are added to the stored totals here, once per entry,
        // before saveAllData below writes them.
        GameData.money += owner.moneyAdd;
        GameData.healthBags += owner.healthBagsAdd;
        GameData.handGrenades += owner.handGrenadeAdd;
        GameData.landmines += owner.landmineAdd;
        // The result plays from here; a tap in update or the clip's own end marks it shown.
        owner.hasResultAnimOver = false;
        // The tutorial flag is set before the save so it is written in the same save as the
        // rewards.
        GameData.hasPassHighwayTutorial = true;
        GameData.saveAllData();
        hasTouchEnter = false;
        MonoInstance<H_ZombieCreator>.instance.destroyAll();
        // The counter is raised around the per-run full-screen ad request, then reset to 0 once it
        // reaches 2, when showFullScreenSmall also runs; starting from 0, the first game over
        // shows only the regular ad and the second shows both.
        int newGameOverCount = GameController.gameOverCount + 1;
        Adunion4Unity.Instance.ShowFullScreenAd("15");
        GameController.gameOverCount = newGameOverCount;
        if (GameController.gameOverCount >= 2)
        {
            GameController.gameOverCount = 0;
            Platform.showFullScreenSmall();
        }

    }

    #region IMessageCtrl Members

    /// <summary>
    /// 收到消息的时候被调用
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="telegram"></param>
    public override void onMessage(H_GameStateController owner, Telegram telegram)
    {

    }

    #endregion

    #region IButtonCtrl Members
    /// <summary>
    /// 按下按钮的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonDown(H_GameStateController owner, MyButton bt)
    {

    }
    /// <summary>
    /// 抬起按钮的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonUp(H_GameStateController owner, MyButton bt)
    {

    }
    /// <summary>
    /// 点击按钮的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonClick(H_GameStateController owner, MyButton bt)
    {
        // Both result screens are checked in turn, each only when its uiGetter is set, and bt is
        // matched by reference against that screen's buttons.
        if (UIGameComplete.instance.uiGetter != null)
        {
            if (bt == UIGameComplete.instance.uiGetter.btRetry)
            {
                // Unless isFinnalMission is true, the career level is lowered by one before the
                // target scene is chosen; for example level 2 becomes 1, which is below 2, so
                // scene 2 loads instead of the carport.
                if (!GameController.isFinnalMission())
                {
                    GameController.setCareerLevel(GameController.getCareerLevel() - 1);
                }
                if (GameController.getCareerLevel() < 2)
                {
                    MonoInstance<UISwitcher>.instance.loadScene(2);
                }
                else
                {
                    GameController.loadCarportScene();
                }
            }
            else if (bt == UIGameComplete.instance.uiGetter.btNext)
            {
                // A video ad is requested and Platform's completion handler is registered for its
                // callback before the menu scene is loaded.
                Adunion4Unity.Instance.ShowVideoAd("23");
                AdVedioCallBack.Instance.SetCallback(new Action<string>(Platform.instance.onUnityAdsVideoCompleted));
                GameController.loadMenuScene();
            }
            else if (bt == UIGameComplete.instance.uiGetter.btLottery)
            {
                // Fog is switched off before the lottery screen is shown, and freeRotate is called
                // first when hasCurrentMissionFreeLottery returns false.
                owner.enableFog(false);
                if (!GameController.hasCurrentMissionFreeLottery())
                {
                    UILottery.instance.freeRotate();
                }
                MonoInstance<UISwitcher>.instance.changeUI(UILottery.instance);
            }
        }
        if (UIGameFailed.instance.uiGetter != null)
        {
            if (bt == UIGameFailed.instance.uiGetter.btExit)
            {
                Adunion4Unity.Instance.ShowVideoAd("23");
                AdVedioCallBack.Instance.SetCallback(new Action<string>(Platform.instance.onUnityAdsVideoCompleted));
                GameController.loadMenuScene();
            }
            else if (bt == UIGameFailed.instance.uiGetter.btContinue)
            {
                owner.continueGame();
            }
            else if (bt == UIGameFailed.instance.uiGetter.btRestart)
            {
                GameController.loadCarportScene();
            }
        }
    }
    /// <summary>
    /// 点击Android返回键时调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    public override bool onBackPress(H_GameStateController owner)
    {
        // The back key is consumed and has no effect while the result is showing.
        return true;
    }
    #endregion

    #region IUpdate Members
    /// <summary>
    /// 每帧调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="deltaTime"></param>
    public override void update(H_GameStateController owner, float deltaTime)
    {
        // The skip tap is only read after a passed level, while the result animation is unfinished
        // and no UI transition is running.
        if (owner.hasPassedThisLevel && !owner.hasResultAnimOver
            && !MonoInstance<UISwitcher>.instance.isUIChanging)
        {
            bool isTouchUp = false;
            // On Android the first touch's phase is tracked: Began arms hasTouchEnter, and a later
            // frame with Ended or Canceled counts as the tap; on other platforms the left mouse
            // button's down and up do the same.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        hasTouchEnter = true;
                    }
                    else if (hasTouchEnter)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Canceled
                            || Input.GetTouch(0).phase == TouchPhase.Ended)
                        {
                            isTouchUp = true;
                        }
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    hasTouchEnter = true;
                }
                if (Input.GetMouseButtonUp(0) && hasTouchEnter)
                {
                    isTouchUp = true;
                }
            }
            if (isTouchUp)
            {
                // After the tap, the result is forced to its final state and UI input is
                // re-enabled; at most one dialog opens, with the limited-time offer taking
                // priority, and its flag is cleared so it shows only once.
                UIGameComplete.instance.forceShowResult();
                owner.hasResultAnimOver = true;
                UIWidget.isAllIgnoreInput = false;
                if (GameController.willAutoShowLimitedTimeOffer)
                {
                    MonoInstance<UISwitcher>.instance.changeUI(UILimitedTimeOfferDialog.instance);
                    GameController.willAutoShowLimitedTimeOffer = false;
                }
                else if (GameController.willAutoShowRateDialog)
                {
                    GameController.willAutoShowRateDialog = false;
                    MonoInstance<UISwitcher>.instance.changeUI(UIRateDialog.instance);
                }
                // The tutorial notice and unlock hint run whether or not a dialog was opened.
                MonoInstance<TutorialController>.instance.onGameComplete();
                UIGameComplete.instance.showUnlockHint(GameController.endGameUnlockHint);
            }
        }


    }
    #endregion
}
