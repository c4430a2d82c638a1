/*
 * Runs the highway revive-offer state, a singleton whose enter, exit and update do nothing. OK on
 * the confirm dialog buys a revive at getSaveMePrice, raises saveMeCount and continues the game,
 * or opens the store when money is short. Cancel, or back while the store is not on top, goes
 * through toOver. toOver fills the failed screen with distance, kills and the run's pending
 * rewards, then switches to the game-over state and the failed UI.
 */
using UnityEngine;

/// <summary>
/// 公路车游戏状态的救赎状态
/// </summary>
public class H_GameStateSaveMe : State<H_GameStateController>
{
    /// <summary>
    /// 单例对象
    /// </summary>
    private static H_GameStateSaveMe instance;

    private H_GameStateSaveMe()
    {
    }

    /// <summary>
    /// 获取单例对象的方法
    /// </summary>
    /// <returns></returns>
    public static H_GameStateSaveMe getInstance()
    {
        if (instance == null)
        {
            instance = new H_GameStateSaveMe();
        }
        return instance;
    }
    /// <summary>
    /// 进入的时候调用一次
    /// </summary>
    /// <param name="owner"></param>
    public override void enter(H_GameStateController owner)
    {
    }
    /// <summary>
    /// 结束时调用一次
    /// </summary>
    /// <param name="owner"></param>
    public override void exit(H_GameStateController owner)
    {
    }

    #region IMessageCtrl Members
    /// <summary>
    /// 收到消息的时候调用这个方法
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
    /// 按钮抬起来的时候调用
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonUp(H_GameStateController owner, MyButton bt)
    {

    }
    void toOver(H_GameStateController owner)
    {
        // The taximeter distance is truncated, not rounded: 1234.9 becomes 1234.
        int distance = (int)MonoInstance<H_Taximeter>.instance.distance;
        if (owner.isEndless)
        {
            UIGameFailed.instance.isShowDistance = false;
            UIGameFailed.instance.isShowRecord = true;
            // A record is new only when it is strictly greater: 1234 against a stored 1234 leaves
            // the stored value and shows no new record.
            if (distance > GameData.endless_H_max_distance)
            {
                GameData.endless_H_max_distance = distance;
                UIGameFailed.instance.isNewRecord = true;
            }
            else
            {
                UIGameFailed.instance.isNewRecord = false;
            }
            UIGameFailed.instance.refreshRocordDistance(distance, GameData.endless_H_max_distance);
        }
        else
        {
            UIGameFailed.instance.isShowDistance = true;
            UIGameFailed.instance.isShowRecord = false;
            // Career mode shows the plain distance and reports a highway exit through Platform,
            // with the level and false.
            Platform.flurryEvent_onExitHighway(GameController.getCareerLevel(), false);
        }
        // The reward counts shown are the owner's per-run amounts; they are filled in before the
        // state change, whose enter adds those same amounts to GameData.
        UIGameFailed.instance.refreshResultStat(distance, MonoInstance<H_Collector>.instance.totalKilledZombieCount,
            owner.moneyAdd, owner.healthBagsAdd, owner.handGrenadeAdd, owner.landmineAdd);
        owner.stateMachine.changeState(H_GameStateOver.getInstance());
        MonoInstance<UISwitcher>.instance.changeUI(UIGameFailed.instance);
    }

    /// <summary>
    /// 按钮被点击的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonClick(H_GameStateController owner, MyButton bt)
    {
        if (bt == UISureDialog.instance.uiGetter.btCancel)
        {
            toOver(owner);
        }
        else if (bt == UISureDialog.instance.uiGetter.btOk)
        {
            int price = owner.getSaveMePrice();
            // With money 300 and price 200, 100 remains and the game continues; when money is
            // short the store opens while this state stays active, so OK can be tried again after
            // buying.
            if (GameData.money >= price)
            {

                GameData.money -= price;
                owner.saveMeCount++;
                owner.continueGame();
            }
            else
            {

                UIStore.instance.isDialog = true;
                UIStore.instance.refreshMoney(GameData.money);
                MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);
            }
        }
    }
    /// <summary>
    /// Android返回健被点击
    /// </summary>
    /// <param name="owner"></param>
    public override bool onBackPress(H_GameStateController owner)
    {
        // With the store open, back only returns to the revive dialog; anywhere else it counts as
        // declining and ends the run.
        if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UIStore.instance)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        else
        {
            toOver(owner);
        }
        return true;
    }
    #endregion

    #region IUpdate Members
    /// <summary>
    /// 每帧调用的方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="deltaTime"></param>
    public override void update(H_GameStateController owner, float deltaTime)
	{

	}
    #endregion
}
