using UnityEngine;

/// <summary>
/// Runs a gunner game: Start plays the drive-in, init starts play when the drive-in hands over,
/// and onGameOver ends the run once and shows its result screen.
/// </summary>
public class GameStateController : MonoInstance<GameStateController>
{
    /// <summary>
    /// The camera is frozen while it is true.
    /// </summary>
    public bool isPauseGame;
    public bool hasOver;
    /// <summary>
    /// Limits the camera's yaw to the window of canLookDirections; zombies then come only from
    /// those directions.
    /// </summary>
    public bool isClampCameraAngle;
    /// <summary>
    /// With two look directions, whether the start heading is the left one of the two.
    /// </summary>
    public bool isTwoDirecontStartLookLeft;
    public bool isPauseCreateZombie;
    /// <summary>
    /// The directions the player can look at; the first is the start heading.
    /// </summary>
    public CarDirection[] canLookDirections;

    bool isWin;

    void Start()
    {
        UIGameComplete.instance.registerExternalButtonEvent(onResultButtonClick, null, null);
        UIGameFailed.instance.registerExternalButtonEvent(onResultButtonClick, null, null);
        MonoInstance<UISwitcher>.instance.initUI(UICarIn.instance);
        MonoInstance<CarInController>.instance.startCarIn();
    }

    /// <summary>
    /// Called by CarInController in the middle of the fade: the HUD replaces the drive-in screen,
    /// the camera takes the saved sensitivity, its start heading and yaw window, the radar shows
    /// and the level starts.
    /// </summary>
    public void init()
    {
        MonoInstance<UISwitcher>.instance.changeUI(UIPlaying.instance);
        MonoInstance<CameraController>.instance.setSensitivity(GameData.sensitivity);
        MonoInstance<CameraController>.instance.setStartRotation(canLookDirections[0], canLookDirections.Length);
        MonoInstance<Radar>.instance.show();
        MonoInstance<ZombieLevel>.instance.init();
    }

    /// <summary>
    /// Only the first call counts. A loss shakes the camera as the car dies; a win passes the
    /// mission and moves the career on, as on the highway. The data is saved, then the result
    /// screen shows.
    /// </summary>
    public void onGameOver(bool isWin)
    {
        if (hasOver)
        {
            return;
        }
        hasOver = true;
        this.isWin = isWin;

        if (isWin)
        {
            GameController.winMission();
        }
        else
        {
            MonoInstance<CameraController>.instance.carDieShake();
        }
        GameData.saveAllData();

        MonoInstance<UISwitcher>.instance.changeUI(isWin ? (UIBase)UIGameComplete.instance : UIGameFailed.instance);
    }

    /// <summary>
    /// Next after a win and Exit after a loss go to the menu; every other result button goes back
    /// to the garage.
    /// </summary>
    void onResultButtonClick(MyButton bt)
    {
        if (isWin ? bt == UIGameComplete.instance.uiGetter.btNext : bt == UIGameFailed.instance.uiGetter.btExit)
        {
            GameController.loadMenuScene();
        }
        else
        {
            GameController.loadCarportScene();
        }
    }
}
