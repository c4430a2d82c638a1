/*
 * Runs the highway pause state. Entering requests a full-screen ad, sets Time.timeScale to 0,
 * disables the car component and plays the pause sound; leaving restores timeScale to 1,
 * re-enables the car, refreshes its controls, plays the same sound and saves. Resume and the back
 * key return to the previous state and the previous UI together, while restart and quit load
 * another scene directly.
 */
using UnityEngine;

/// <summary>
/// 公路车游戏状态的暂停状态
/// </summary>
public class H_GameStatePause : State<H_GameStateController>
{
    /// <summary>
    /// 单例对象
    /// </summary>
    private static H_GameStatePause instance;
    /// <summary>
    /// 获取单例对象的方法
    /// </summary>
    /// <returns></returns>
    public static H_GameStatePause getInstance()
    {
        if (instance == null)
        {
            instance = new H_GameStatePause();
        }
        return instance;
    }
    /// <summary>
    /// 进入的时候调用一次 
    /// </summary>
    /// <param name="owner"></param>
    public override void enter(H_GameStateController owner)
    {
        Adunion4Unity.Instance.ShowFullScreenAd("14");
        // With timeScale 0 the scaled Time.deltaTime is 0, which halts scrolling and other
        // time-driven motion; disabling the car also stops its own Update.
        Time.timeScale = 0;
        H_Car.instance.enabled = false;
        MonoInstance<AudioController>.instance.play(AudioType.GAME_PAUSE_RESUME);
    }
    /// <summary>
    /// 结束的时候调用一次
    /// </summary>
    /// <param name="owner"></param>
    public override void exit(H_GameStateController owner)
    {
        Time.timeScale = 1.0f;
        H_Car.instance.enabled = true;
        H_Car.instance.refreshCtrl();
        MonoInstance<AudioController>.instance.play(AudioType.GAME_PAUSE_RESUME);
        GameData.saveAllData();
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
    /// 按下的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonDown(H_GameStateController owner, MyButton bt)
    {

    }
    /// <summary>
    /// 抬手的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonUp(H_GameStateController owner, MyButton bt)
    {

    }

    /// <summary>
    /// 被点击的时候调用这个方法
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="bt"></param>
    public override void onButtonClick(H_GameStateController owner, MyButton bt)
    {
        // The resume button pops both the state machine and the UI stack, so the state and the
        // screen stay matched.
        if (bt == UIPause.instance.uiGetter.btResume)
        {
            owner.stateMachine.backToPreState();
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        else if (bt == UIPause.instance.uiGetter.btRestart)
        {
            // These paths make no state change, so time is restored here by hand and the car is
            // stopped and disabled before the new scene loads.
            Time.timeScale = 1.0f;
            H_Car.instance.setSpeedZero();
            H_Car.instance.enabled = false;
            GameController.loadCarportScene();
        }
        else if (bt == UIPause.instance.uiGetter.btQuit)
        {
            Time.timeScale = 1.0f;
            H_Car.instance.setSpeedZero();
            H_Car.instance.enabled = false;
            GameController.loadMenuScene();
        }
        else if (bt == UIPause.instance.uiGetter.btOption)
        {
            // showState is set before the switch so the settings screen opens in its highway
            // layout.
            UISetting.instance.showState = UISetting.ShowState.HIGHWAY_SETTING;
            MonoInstance<UISwitcher>.instance.changeUI(UISetting.instance);
        }
    }
    /// <summary>
    /// Android返回键
    /// </summary>
    /// <param name="owner"></param>
    public override bool onBackPress(H_GameStateController owner)
    {
        // Back resumes only when the pause screen itself is on top; with another screen, such as
        // settings, on top the key is consumed and nothing happens.
        if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == UIPause.instance)
        {
            owner.stateMachine.backToPreState();
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        return true;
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

    }
    #endregion
}
