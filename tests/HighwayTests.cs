/*
 * Drives the highway scene (scene 2) through mouse clicks on its buttons and engine frames, then
 * checks the game state machine, the top screen, the car, the saved data and the pools. Each test
 * starts with a fresh engine and save file, and the shared helpers apply the static switches
 * before loading. A click helper adds frames after the release so that state changes and screen
 * switches can finish before the asserts.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The highway run: prepare, drive and steer, boost, health bag, bonus box, pause.
/// </summary>
public class HighwayTests
{
    /// <summary>
    /// These accessors look up the singletons on every read, so after each reload they reach the
    /// new scene's objects and not the ones from the previous load.
    /// </summary>
    static H_GameStateController ctrl { get { return H_GameStateController.instance; } }
    static H_Car car { get { return H_Car.instance; } }
    static H_UIPlayingGetter hud { get { return H_UIPlaying.instance.uiGetter; } }
    static UIBase top { get { return UISwitcher.instance.getCurrentUI(true); } }

    static bool inState(State<H_GameStateController> state)
    {
        return ctrl.stateMachine.isInState(state);
    }

    /// <summary>
    /// The switches are static, so they outlive a test; clearing them here keeps a direct-to-over
    /// run from leaking into the next load.
    /// </summary>
    static void load()
    {
        GameController.isDirectToOver = false;
        GameQuality.qualityLevel = QualityLevel.HIGH;
        TestGame.load(2);
    }

    /// <summary>
    /// Five frames after Play let the playing state and the HUD take over.
    /// </summary>
    static void play()
    {
        load();
        TestGame.click(UIPrepare.instance.uiGetter.btPlay);
        EngineHost.run(5);
    }

    /// <summary>
    /// Three more frames after the release let the state and the screen switch run.
    /// </summary>
    static void click(MyButton bt)
    {
        TestGame.click(bt);
        EngineHost.run(3);
    }

    [Fact]
    public void prepareThenPlayOrDirectToResult()
    {
        load();
        Assert.True(inState(H_GameStatePrepare.getInstance()));
        Assert.Same(UIPrepare.instance, top);
        Assert.False(car.enabled);
        Assert.Equal(0, H_Car.speed_Z);
        click(UIPrepare.instance.uiGetter.btPlay);
        Assert.True(inState(H_GameStatePlaying.getInstance()));
        Assert.Same(H_UIPlaying.instance, top);
        Assert.True(car.enabled);
        Assert.True(H_Car.speed_Z > 0);

        // A win is expected to go straight to the over state and the complete screen; a loss goes
        // to the save-me state with the sure dialog on top.
        foreach (bool win in new[] { true, false })
        {
            load();
            GameController.isDirectToOver = true;
            GameController.isDirectToOver_Win = win;
            click(UIPrepare.instance.uiGetter.btPlay);
            Assert.True(inState(win ? (State<H_GameStateController>)H_GameStateOver.getInstance() : H_GameStateSaveMe.getInstance()));
            Assert.Same(win ? (UIBase)UIGameComplete.instance : UISureDialog.instance, top);
        }
        // Cleared before the revive so that it does not send this run straight back to the end.
        GameController.isDirectToOver = false;
        // A revive there brings up the HUD, not the prepare screen under the dialog.
        click(UISureDialog.instance.uiGetter.btOk);
        Assert.Same(H_UIPlaying.instance, top);
    }

    [Fact]
    public void driveScrollsWrapsAndSteers()
    {
        play();
        // Made 20 behind the start so it should pass out of play and go back to its pool during
        // the 45 frames.
        GameObject particle = FactoryController.instance.create(ObjectType.PARTICLE_SHOOT_LAND, new Vector3(0, 0, -20));
        EngineHost.run(45);
        H_Road road = HighwayScene.road;
        // The first part passed the bottom and went ahead of the last; the second scrolled by the distance.
        Assert.Equal(1, road.index);
        Assert.Equal(road.roadParts[4].position.z + 20, road.roadParts[0].position.z, 3);
        Assert.Equal(10 - road.roadParts[1].position.z, H_Taximeter.instance.distance, 3);
        Assert.Equal(1, HighwayScene.roadside.index);
        Assert.False(particle.active);
        // The next create hands back the same pooled object.
        Assert.Same(particle, FactoryController.instance.create(ObjectType.PARTICLE_SHOOT_LAND, Vector3.zero));
        Assert.Equal(90 - H_Taximeter.instance.distance, HighwayScene.billboard.transform.position.z, 3);
        // A nonzero y on each wheel's forward shows that the wheels have turned.
        Assert.True(car.forwardWheels[0].forward.y != 0 && car.backWheels[1].forward.y != 0);

        // Holding the left button for 30 frames is expected to bring the car to x = -3.5, with the
        // camera rig following left past -2.
        EngineHost.setMousePosition(TestGame.centerOf(hud.btLeft.guiTexture));
        EngineHost.setMouseButton(0, true);
        EngineHost.run(30);
        Assert.Equal(-3.5f, car.transform.position.x, 3);
        Assert.True(Camera.main.transform.parent.localPosition.x < -2);
        EngineHost.setMouseButton(0, false);
        EngineHost.run(2);
        Assert.False(car.isLeftBtDown);

        // On HIGH quality each roadside object hangs under its position parent; a reload on LOW
        // leaves the object list null.
        SceneStaticView view = HighwayScene.roadside.GetComponent<SceneStaticView>();
        Assert.Same(view.posList[3], view.ojs[3].transform.parent);
        GameQuality.qualityLevel = QualityLevel.LOW;
        TestGame.load(2);
        Assert.Null(HighwayScene.roadside.GetComponent<SceneStaticView>().ojs);
        // Restored because the quality level is static.
        GameQuality.qualityLevel = QualityLevel.HIGH;
    }

    [Fact]
    public void boostSpendsChargeOrSellsIt()
    {
        play();
        EngineHost.run(60);
        // While the charge drains the car runs more than 5 above its normal speed; 60 frames later
        // the charge is down to 0.
        click(hud.btSpeedUp);
        EngineHost.run(30);
        Assert.True(H_Car.speed_Z > car.normalSpeed + 5);
        Assert.True(car.currentSpeedUp < 100);
        EngineHost.run(60);
        Assert.Equal(0, car.currentSpeedUp);

        // With no charge the button opens the sure dialog and pauses the run with a time scale of
        // 0.
        click(hud.btSpeedUp);
        Assert.Same(UISureDialog.instance, top);
        Assert.True(ctrl.isPauseGame);
        Assert.Equal(0, Time.timeScale);
        // 50 coins are too few to refill, so OK opens the store.
        GameData.money = 50;
        click(UISureDialog.instance.uiGetter.btOk);
        Assert.Same(UIStore.instance, top);
        // A coin pack paid here is credited with no garage listening.
        Platform.billingPaysForTest = true;
        click(UIStore.instance.uiGetter.btBuyList[0]);
        Assert.Equal(50 + Platform.COINS_ADD[0], GameData.money);
        Assert.Equal(GameData.money.ToString(), UIStore.instance.uiGetter.txtMoney.text);
        click(UIStore.instance.uiGetter.btBack);
        // With 1000 coins OK refills: 1000 - 900 shows it cost 100, the charge is back to 100 and
        // the run resumes.
        GameData.money = 1000;
        click(UISureDialog.instance.uiGetter.btOk);
        Assert.Equal(900, GameData.money);
        Assert.Equal(100, car.currentSpeedUp);
        Assert.False(ctrl.isPauseGame);
        Assert.Equal(1, Time.timeScale);
        Assert.Same(H_UIPlaying.instance, top);
        // After one purchase the price has gone from 100 to 150.
        Assert.Equal(150, ctrl.getSpeedUpPrice());

        // Cancel on the dialog resumes without charging any coins.
        car.currentSpeedUp = 0;
        click(hud.btSpeedUp);
        click(UISureDialog.instance.uiGetter.btCancel);
        Assert.Same(H_UIPlaying.instance, top);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(900, GameData.money);
    }

    [Fact]
    public void healthBagHealsOrOpensItemStore()
    {
        play();
        // Two bags picked up in this run and a low heal value to restore.
        ctrl.healthBagsAdd = 2;
        car.healFlag = 30;
        click(hud.btHealthAdd);
        // The first use heals to full; the saved count stays 2 and the label is expected to read
        // 4.
        Assert.Equal(car.property_health, car.healFlag);
        Assert.Equal(2, GameData.healthBags);
        Assert.Equal("4", hud.txtHealthBagNum.text);
        // At full health a second press uses no saved bag.
        click(hud.btHealthAdd);
        Assert.Equal(2, GameData.healthBags);

        // With no bags the press opens the item store, paused.
        GameData.healthBags = 0;
        click(hud.btHealthAdd);
        Assert.Same(UIItemStoreDialog.instance, top);
        Assert.True(ctrl.isShowItemStore && ctrl.isPauseGame);
        // An application pause leaves the paused run under the dialog as it is.
        EngineHost.sendMessageToAll("OnApplicationPause", true);
        Assert.True(inState(H_GameStatePlaying.getInstance()));
        // Buy adds one bag and charges the dialog's price.
        click(UIItemStoreDialog.instance.uiGetter.btBuy);
        Assert.Equal(1, GameData.healthBags);
        Assert.Equal(1000 - UIItemStoreDialog.instance.healthBagPrice, GameData.money);
        // Back returns to the HUD and undoes both the store flag and the pause.
        click(UIItemStoreDialog.instance.uiGetter.btBack);
        Assert.Same(H_UIPlaying.instance, top);
        Assert.False(ctrl.isShowItemStore || ctrl.isPauseGame);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void bonusBoxSmashAddsRolledPickupAndComesAgain()
    {
        play();
        H_BonusBox box = HighwayScene.boxes[0];
        // The boxes share the career weight table itself, not a copy of it.
        Assert.Same(OthersPropertyData.getCareerH_bonusBoxProperty().bonusWeightList, HighwayScene.boxes[1].bonusProbabilityList);
        // Shown 8 ahead at height 0.5, so the car reaches it within 20 frames.
        box.show(new Vector3(0, 0.5f, 8));
        // Health bags or hand grenades, one or two: the fixed seed rolls two health bags.
        box.bonusProbabilityList = new float[] { 0, 3, 1, 0 };
        // Each count range goes with the weight at the same index.
        box.bonusCountRangeList = new Vector2[] { Vector2.zero, new Vector2(1, 2), new Vector2(1, 2), Vector2.zero };
        EngineHost.run(20);
        Assert.False(box.renderer.enabled);
        Assert.True(box.particleSmash.isPlaying);
        Assert.Equal("BOX_SMASH", AudioController.instance.audioSound.lastOneShot);
        Assert.Equal(2, ctrl.healthBagsAdd);
        // No money, grenades or landmines came from this roll.
        Assert.Equal(0, ctrl.moneyAdd + ctrl.handGrenadeAdd + ctrl.landmineAdd);
        // The hint went back to its pool, so the next one is the same object.
        EngineHost.run(40);
        UIBonusHint hint = FactoryController.instance.create(ObjectType.UI_BONUS_HINT, Vector3.zero).GetComponent<UIBonusHint>();
        Assert.Equal(BonusType.HEALTH_BAG, hint.bonusType);
        Assert.Equal("+2", hint.txtAdd.text);
        // Once passed, the smashed box is placed ahead again with the career table.
        EngineHost.run(40);
        Assert.True(box.gameObject.active && box.renderer.enabled);
        Assert.True(box.transform.position.z > 80);
        Assert.Same(OthersPropertyData.getCareerH_bonusBoxProperty().bonusWeightList, box.bonusProbabilityList);
    }

    [Fact]
    public void endlessRunHasNoWinAndItsOwnBoxTable()
    {
        TestGame.fresh();
        // The true flag gives the boxes the table at index 0 in place of the career one.
        Program.load(2, true);
        EngineHost.run(2);
        Assert.Same(OthersPropertyData.getH_bonusBoxPropertyByIndex(0).bonusWeightList, HighwayScene.boxes[0].bonusProbabilityList);
        click(UIPrepare.instance.uiGetter.btPlay);
        // A distance of 5 is passed within 30 frames, yet the run stays in play and the car never
        // arrives.
        car.missionDistance = 5;
        EngineHost.run(30);
        Assert.True(inState(H_GameStatePlaying.getInstance()));
        Assert.False(car.hasArrived);
    }

    [Fact]
    public void pauseResumeOptionQuitRestart()
    {
        play();
        // Cleared so that the ad event asserted next can only come from this pause.
        Platform.events.Clear();
        click(hud.btPause);
        Assert.True(inState(H_GameStatePause.getInstance()));
        Assert.Same(UIPause.instance, top);
        Assert.Contains("ShowFullScreenAd:14", Platform.events);
        Assert.Equal(0, Time.timeScale);
        Assert.False(car.enabled);
        Assert.Equal("GAME_PAUSE_RESUME", AudioController.instance.audioSound.lastOneShot);
        // Set while paused, then expected in PlayerPrefs after the resume.
        GameData.money = 777;
        // Tilt steering chosen in the settings applies on resume.
        GameData.isGravityCtrl = true;
        // A tilt toward +x is expected to steer the car right of the centre.
        EngineHost.setAcceleration(new Vector3(1, 0, 0));
        click(UIPause.instance.uiGetter.btResume);
        Assert.True(inState(H_GameStatePlaying.getInstance()));
        Assert.Same(H_UIPlaying.instance, top);
        Assert.Equal(1, Time.timeScale);
        Assert.True(car.enabled);
        Assert.Equal(777, PlayerPrefs.GetInt("money"));
        Assert.True(car.transform.position.x > 0);

        // Back on the HUD pauses the run.
        TestGame.pressBack(3);
        Assert.True(inState(H_GameStatePause.getInstance()));
        // Back on the pause screen resumes as the Resume button does.
        TestGame.pressBack(3);
        Assert.True(inState(H_GameStatePlaying.getInstance()));
        Assert.Same(H_UIPlaying.instance, top);
        Assert.Equal(1, Time.timeScale);
        // A third back pauses again so that Option can open the settings in their highway mode.
        TestGame.pressBack(3);
        click(UIPause.instance.uiGetter.btOption);
        Assert.Same(UISetting.instance, top);
        Assert.Equal(UISetting.ShowState.HIGHWAY_SETTING, UISetting.instance.showState);
        click(UISetting.instance.uiGetter.btExit);
        // Quit restores the time scale and after 40 frames level 0 is loaded.
        click(UIPause.instance.uiGetter.btQuit);
        Assert.Equal(1, Time.timeScale);
        EngineHost.run(40);
        Assert.Equal(0, Application.loadedLevel);

        // An application pause while playing is expected to enter the pause state, and Restart
        // leaves level 1 loaded.
        play();
        EngineHost.sendMessageToAll("OnApplicationPause", true);
        EngineHost.run(3);
        Assert.True(inState(H_GameStatePause.getInstance()));
        click(UIPause.instance.uiGetter.btRestart);
        EngineHost.run(40);
        Assert.Equal(1, Application.loadedLevel);
    }
}
