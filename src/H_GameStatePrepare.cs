/*
 * Runs the highway pre-start state, a singleton with a private constructor. Entering zeroes the
 * car's speed and disables it. The play button either starts the run or, when
 * GameController.isDirectToOver is set, goes straight to game over with a win or loss flag. The
 * back key is consumed.
 */
using UnityEngine;

/// <summary>
/// 公路车场准备进入游戏的状态
/// </summary>
public class H_GameStatePrepare : State<H_GameStateController>
{
    /// <summary>
    /// 单例对象
    /// </summary>
    private static H_GameStatePrepare instance;

    private H_GameStatePrepare()
    {
    }

    /// <summary>
    /// 获取单例对象的方法
    /// </summary>
    /// <returns></returns>
    public static H_GameStatePrepare getInstance()
    {
        if (instance == null)
        {
            instance = new H_GameStatePrepare();
        }
        return instance;
    }
    /// <summary>
    /// 进入这个状态的时候调用一次
    /// </summary>
    /// <param name="owner"></param>
    public override void enter(H_GameStateController owner)
    {
        // The speed is zeroed before the car is disabled, so the car is left standing while its
        // Update is off.
        MonoInstance<H_Car>.instance.setSpeedZero();
        MonoInstance<H_Car>.instance.enabled = false;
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
    /// 按下按钮时调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonDown(H_GameStateController owner, MyButton bt)
    {

    }
    /// <summary>
    /// 抬起按钮是调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonUp(H_GameStateController owner, MyButton bt)
    {

    }

    public override void onButtonClick(H_GameStateController owner, MyButton bt)
    {
        if (bt == UIPrepare.instance.uiGetter.btPlay)
        {
            // With isDirectToOver false the run starts normally; when it is true, no play happens
            // and onGameOver is called at once.
            if (!GameController.isDirectToOver)
            {
                owner.startGame();
            }
            else
            {
                if (owner.isEndless)
                {
                    //无尽模式没有胜利失败之说
                    owner.onGameOver(false);
                }
                else
                {
                    // Outside endless mode the win flag passes straight through, so
                    // isDirectToOver_Win set to true ends the run as a win.
                    if (GameController.isDirectToOver_Win)
                    {
                        owner.onGameOver(true);
                    }
                    else
                    {
                        owner.onGameOver(false);
                    }
                }
            }
        }
    }
    public override bool onBackPress(H_GameStateController owner)
    {
        //不退出游戏。
        return true;
    }
    #endregion

    #region IUpdate Members

    public override void update(H_GameStateController owner, float deltaTime)
    {

    }

    #endregion
}
