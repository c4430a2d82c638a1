using UnityEngine;

/// <summary>
/// Starts the highway run and drives its state machine: every frame, the screens' button events,
/// the back key and an application pause all go to the current H_GameState*.
/// </summary>
public class H_GameStateController : MonoInstance<H_GameStateController>
{
    public StateMachine<H_GameStateController> stateMachine;

    public bool isEndless;
    /// <summary>
    /// 无尽模式的阶段，决定宝箱的奖励表
    /// </summary>
    public int endlessStage;

    public bool hasOver, isPauseGame, hasPassedThisLevel, hasResultAnimOver, isShowItemStore;
    //本局拾取的奖励，结束时才加入存档
    public int moneyAdd, healthBagsAdd, handGrenadeAdd, landmineAdd;
    public int buySpeedUpCount, saveMeCount;

    /// <summary>
    /// The fog object; the lottery is shown without it.
    /// </summary>
    public GameObject ojFog;

    void Start()
    {
        stateMachine = new StateMachine<H_GameStateController>(this);
        stateMachine.initState(H_GameStatePrepare.getInstance());
        MonoInstance<UISwitcher>.instance.initUI(UIPrepare.instance);

        // Every screen whose buttons a state compares against reports to the state machine.
        UIBase[] uis = { UIPrepare.instance, H_UIPlaying.instance, UIPause.instance, UISureDialog.instance,
            UIGameComplete.instance, UIGameFailed.instance };
        foreach (UIBase ui in uis)
        {
            ui.registerExternalButtonEvent(onButtonClick, onButtonDown, onButtonUp);
        }
    }

    void Update()
    {
        stateMachine.update(Time.deltaTime);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            stateMachine.handleBackPress();
        }
    }

    /// <summary>
    /// Home键：应用被切到后台；a dialog that paused the run stays as it is
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause && !isPauseGame)
        {
            stateMachine.handleHomePress();
        }
    }

    void onButtonDown(MyButton bt)
    {
        stateMachine.handleButtonDown(bt);
    }

    void onButtonUp(MyButton bt)
    {
        stateMachine.handleButtonUp(bt);
    }

    void onButtonClick(MyButton bt)
    {
        stateMachine.handleButtonClick(bt);
    }

    /// <summary>
    /// Play: the HUD comes up, the car drives and the camera sweeps from the feature pose behind it.
    /// </summary>
    public void startGame()
    {
        stateMachine.changeState(H_GameStatePlaying.getInstance());
        MonoInstance<UISwitcher>.instance.changeUI(H_UIPlaying.instance);
        H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + healthBagsAdd);
        MonoInstance<H_Car>.instance.startDrive();
        MonoInstance<H_CameraController>.instance.showFeature();
    }

    /// <summary>
    /// Lost: the revive dialog offers a revive for getSaveMePrice. Won: the career moves on and the
    /// complete screen plays its result.
    /// </summary>
    public void onGameOver(bool isWin)
    {
        hasOver = true;
        if (isWin)
        {
            hasPassedThisLevel = true;
            GameController.winMission();
            stateMachine.changeState(H_GameStateOver.getInstance());
            MonoInstance<UISwitcher>.instance.changeUI(UIGameComplete.instance);
        }
        else
        {
            stateMachine.changeState(H_GameStateSaveMe.getInstance());
            // Shown as a screen, not a dialog: the store can open over it and the failed screen
            // can replace it.
            UISureDialog.instance.showSureDialog("Revive for " + getSaveMePrice() + " coins?", null, false);
        }
    }

    /// <summary>
    /// Revive: full health, playing again with the HUD; the car drives once the camera is back.
    /// </summary>
    public void continueGame()
    {
        hasOver = false;
        MonoInstance<H_Car>.instance.healFlag = MonoInstance<H_Car>.instance.property_health;
        MonoInstance<H_Car>.instance.hasDie = false;
        // The over state has already saved this run's pickups.
        if (stateMachine.isInState(H_GameStateOver.getInstance()))
        {
            moneyAdd = healthBagsAdd = handGrenadeAdd = landmineAdd = 0;
        }
        // Back to the HUD under the revive dialog; from the prepare or failed screen it is switched to.
        UISwitcher switcher = MonoInstance<UISwitcher>.instance;
        if (switcher.uiList[switcher.uiList.Count - 2] == H_UIPlaying.instance)
        {
            switcher.backToLastUI();
        }
        else
        {
            switcher.changeUI(H_UIPlaying.instance);
        }
        stateMachine.changeState(H_GameStatePlaying.getInstance());
        MonoInstance<H_CameraController>.instance.backToOrigin();
    }

    /// <summary>
    /// Each revive bought in this run makes the next one dearer.
    /// </summary>
    public int getSaveMePrice()
    {
        return 200 + saveMeCount * 200;
    }

    /// <summary>
    /// Freezes the run under a dialog; time stops until resumeGame.
    /// </summary>
    public void pauseGame()
    {
        isPauseGame = true;
        Time.timeScale = 0;
    }

    public void resumeGame()
    {
        isPauseGame = false;
        Time.timeScale = 1;
    }

    public void enableFog(bool enable)
    {
        ojFog.active = enable;
    }

    /// <summary>
    /// Each boost bought in this run makes the next one dearer.
    /// </summary>
    public int getSpeedUpPrice()
    {
        return 100 + buySpeedUpCount * 50;
    }

    public void showSpeedUpPurcaseSure()
    {
        // No callback: the OK and Cancel clicks reach the playing state through the dialog's events.
        UISureDialog.instance.showSureDialog("Buy 100 boost for " + getSpeedUpPrice() + " coins?", null, true);
    }

    /// <summary>
    /// A smashed box: picks a bonus kind by weight and a count in its range, adds it to this run's
    /// pickups and pops up a hint that flies to the HUD.
    /// </summary>
    public void onBonus(Vector3 pos, float[] bonusWeights, Vector2[] bonusCountRanges)
    {
        float total = 0;
        foreach (float w in bonusWeights)
        {
            total += w;
        }
        float r = Random.Range(0, total);
        int type = 0;
        while (type < bonusWeights.Length - 1 && r >= bonusWeights[type])
        {
            r -= bonusWeights[type];
            type++;
        }
        int count = Random.Range((int)bonusCountRanges[type].x, (int)bonusCountRanges[type].y + 1);
        switch ((BonusType)type)
        {
            case BonusType.MONEY:
                moneyAdd += count;
                break;
            case BonusType.HEALTH_BAG:
                healthBagsAdd += count;
                H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + healthBagsAdd);
                break;
            case BonusType.HAND_GRENADE:
                handGrenadeAdd += count;
                break;
            case BonusType.LANDMINE:
                landmineAdd += count;
                break;
        }

        Vector3 viewPos = Camera.main.WorldToViewportPoint(pos);
        GameObject go = MonoInstance<FactoryController>.instance.create(ObjectType.UI_BONUS_HINT, new Vector3(viewPos.x, viewPos.y, 0));
        UIBonusHint hint = go.GetComponent<UIBonusHint>();
        hint.show();
        hint.setBonusType((BonusType)type);
        hint.setAddCount(count);
        hint.playAnim((Vector2)H_UIPlaying.instance.uiGetter.btHealthAdd.transform.position);
    }
}
