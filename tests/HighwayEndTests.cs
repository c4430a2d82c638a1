/*
 * Plays highway scene 2 to its end states. play clears isDirectToOver, optionally loads the scene,
 * presses the prepare screen's Play and runs 70 frames. die bites the car for exactly its
 * remaining health. win moves the mission distance 10 past the taximeter and steps until the
 * controller reports the run over, at most 90 frames. Tests then drive the fire button, the zombie
 * creator, the revive dialog and the failed and complete screens, and check GameData, saved prefs,
 * platform events and the next scene. inState reads the controller's state machine to tell revive,
 * playing, over and prepare apart.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The highway run's end: fire, zombies, death and revive, the failed screen, the win.
/// </summary>
public class HighwayEndTests
{
    static H_GameStateController ctrl { get { return H_GameStateController.instance; } }
    static H_Car car { get { return H_Car.instance; } }
    static H_ZombieCreator creator { get { return H_ZombieCreator.instance; } }
    static UISureDialogGetter sure { get { return UISureDialog.instance.uiGetter; } }
    static UIGameFailedGetter failed { get { return UIGameFailed.instance.uiGetter; } }
    static UIGameCompleteGetter complete { get { return UIGameComplete.instance.uiGetter; } }
    static UIBase top { get { return UISwitcher.instance.getCurrentUI(true); } }

    static bool inState(State<H_GameStateController> state)
    {
        return ctrl.stateMachine.isInState(state);
    }

    /// <summary>Starts a career run in a fresh scene 2; the feature sweep of the camera is over.</summary>
    static void play(bool fresh = true)
    {
        // Reset on every call so the run goes through the prepare screen.
        GameController.isDirectToOver = false;
        if (fresh)
            TestGame.load(2);
        click(UIPrepare.instance.uiGetter.btPlay);
        EngineHost.run(70);
    }

    static void click(MyButton bt)
    {
        TestGame.click(bt);
        // Three frames let the click take effect before the caller asserts.
        EngineHost.run(3);
    }

    /// <summary>A bite as large as the health left.</summary>
    static void die()
    {
        car.onAttacked(car.healFlag);
        EngineHost.run(3);
    }

    static void win()
    {
        car.missionDistance = H_Taximeter.instance.distance + 10;
        for (int i = 0; i < 90 && !ctrl.hasOver; i++)
            EngineHost.step();
        EngineHost.run(3);
    }

    [Fact]
    public void fireAimsAtTheNearestZombieUntilTheCollectBarIsEmpty()
    {
        play();
        H_Gun gun = H_Gun.instance;
        H_Collector bar = H_Collector.instance;
        H_UIPlayingGetter hud = H_UIPlaying.instance.uiGetter;
        Assert.True(hud.texProgressFlash.enabled);
        creator.destroyAll();
        creator.createInterval = 1000;
        // Spawning is stopped, then a bonus zombie is placed at z 90 on the left and an attack
        // zombie nearer at z 74 on the right.
        creator.create(true, new Vector3(-3, 0, 90));
        H_Zombie target = creator.create(false, new Vector3(3, 0, 74));
        bar.refillSpeed = 0;
        // The bar holds exactly two shots' worth, and with refill 0 it cannot grow.
        bar.collectValue = 2f / gun.property_magazineSize;
        TestGame.click(hud.btFire);
        Assert.Equal("RELOAD", AudioController.instance.audioSound.lastOneShot);
        Assert.True(gun.isShooting);
        Assert.False(hud.texProgressFlash.enabled);
        // The gun picks the nearer attack zombie, not the bonus one.
        Assert.Same(target, gun.currentZombie);
        EngineHost.run(45);
        // Two shots empty the bar and end the magazine; both bullets flew to the target.
        Assert.False(gun.isShooting);
        Assert.Equal(0, bar.collectValue);
        Assert.Equal(0, hud.texProgress.pixelInset.width);
        Assert.Equal(target.property_health - 2 * gun.property_damage, target.health);
        // The holder points to positive x, toward the target at x 3.
        Assert.True(gun.weaponHolder.forward.x > 0);

        // With the car dead the gun holds fire while the bar refills and flashes; Fire during that
        // magazine is refused and leaves the flash on.
        car.hasDie = true;
        bar.refillSpeed = 1;
        H_Zombie ahead = creator.create(false, new Vector3(0, 0, 74));
        click(hud.btFire);
        EngineHost.run(40);
        Assert.True(gun.isShooting);
        // The zombie straight ahead takes no damage while the car is dead.
        Assert.Equal(ahead.property_health, ahead.health);
        Assert.True(hud.texProgressFlash.enabled);
        click(hud.btFire);
        Assert.True(hud.texProgressFlash.enabled);
    }

    [Fact]
    public void zombiesComeAreKilledOnceAndBiteTheCar()
    {
        play();
        Assert.NotEmpty(creator.usingAttackZombieList);
        H_Zombie first = creator.usingAttackZombieList[0];
        float z = first.transform.position.z;
        EngineHost.step();
        // One frame moves an attack zombie toward the car, so z decreases.
        Assert.True(first.transform.position.z < z);
        creator.destroyAll();
        creator.createInterval = 1000;

        H_Zombie bonus = creator.create(true, new Vector3(-3, 0, 80));
        int moneyAdd = ctrl.moneyAdd;
        bonus.onShoot(10);
        Assert.False(bonus.hasDie);
        bonus.onShoot(1000);
        // A second killing shot counts no second kill and pays no second bonus.
        bonus.onShoot(1000);
        Assert.Equal(1, H_Collector.instance.totalKilledZombieCount);
        Assert.Equal(moneyAdd + bonus.bonusMoney, ctrl.moneyAdd);
        Assert.DoesNotContain(bonus, creator.usingBonusZombieList);

        H_Zombie biter = creator.create(false, new Vector3(car.transform.position.x, 0, 10));
        // A bonus zombie in the car's way never bites.
        creator.create(true, new Vector3(car.transform.position.x, 0, 12));
        EngineHost.run(60);
        // The car loses exactly one bite, so only the attack zombie bit.
        Assert.Equal(car.property_health - biter.property_damage, car.healFlag);
        // It passed the car and went back to the pool, which hands it out again.
        Assert.DoesNotContain(biter, creator.usingAttackZombieList);
        // The pool hands the same zombie object out again.
        Assert.Same(biter, creator.create(false, new Vector3(0, 0, 100)));
    }

    [Fact]
    public void deathOffersARevivePricedByTheRevivesBought()
    {
        play();
        Transform cam = H_CameraController.instance.transform;
        float camZ = cam.position.z;
        die();
        Assert.True(car.hasDie);
        // Death enters the revive state and shows a confirm dialog whose text holds the price.
        Assert.True(inState(H_GameStateSaveMe.getInstance()));
        Assert.Same(UISureDialog.instance, top);
        int price = ctrl.getSaveMePrice();
        Assert.Contains(price.ToString(), sure.txtDescribe.text);
        creator.destroyAll();
        H_Collector.instance.collectValue = 0;
        EngineHost.run(200);
        // The camera slid on the braking distance and stopped; no zombie came, the bar stayed empty.
        Assert.InRange(cam.position.z - camZ, 48, 50.01f);
        Assert.Equal(0, creator.usingAttackZombieList.Count + creator.usingBonusZombieList.Count + H_Collector.instance.collectValue);

        GameData.money = price - 1;
        click(sure.btOk);
        // One coin short opens the store, and the revive state stays.
        Assert.Same(UIStore.instance, top);
        Assert.True(inState(H_GameStateSaveMe.getInstance()));
        TestGame.pressBack(3);
        Assert.Same(UISureDialog.instance, top);
        GameData.money = price;
        click(sure.btOk);
        Assert.Equal(0, GameData.money);
        Assert.Equal(1, ctrl.saveMeCount);
        // Paying the exact price leaves 0, counts one revive and raises the next price.
        Assert.True(ctrl.getSaveMePrice() > price);
        Assert.True(inState(H_GameStatePlaying.getInstance()));
        Assert.Same(H_UIPlaying.instance, top);
        Assert.False(ctrl.hasOver);
        Assert.Equal(car.property_health, car.healFlag);
        EngineHost.run(65);
        // The camera returns to its start z, and spawning and collecting resume.
        Assert.Equal(camZ, cam.position.z, 3);
        Assert.True(car.enabled);
        Assert.True(creator.usingAttackZombieList.Count + creator.usingBonusZombieList.Count > 0 && H_Collector.instance.collectValue > 0);

        die();
        TestGame.pressBack(3);
        // Back on the second revive dialog ends the run on the failed screen.
        Assert.True(inState(H_GameStateOver.getInstance()));
        Assert.Same(UIGameFailed.instance, top);
    }

    [Fact]
    public void failedScreenShowsTheRunSavesItsPickupsAndLeadsOn()
    {
        play();
        Platform.events.Clear();
        GameController.gameOverCount = 1;
        ctrl.moneyAdd = 30;
        ctrl.healthBagsAdd = 2;
        ctrl.handGrenadeAdd = 1;
        ctrl.landmineAdd = 4;
        H_Collector.instance.totalKilledZombieCount = 5;
        int money = GameData.money;
        die();
        click(sure.btCancel);
        int distance = (int)H_Taximeter.instance.distance;
        Assert.Same(UIGameFailed.instance, top);
        // A career run shows the distance, not the record.
        Assert.True(failed.txtDistance.gameObject.active);
        Assert.False(failed.txtRecord.gameObject.active);
        Assert.Contains("onExitHighway:1,False", Platform.events);
        // The lines are distance in m, killed 5, money 30, health bags 2, grenades 1 and landmines
        // 4.
        Assert.Equal(distance + "m\n5\n30\n2\n1\n4", failed.txtStat.text);
        EngineHost.reloadPlayerPrefs();
        GameData.loadAllData();
        Assert.Equal(money + 30, GameData.money);
        // The saved totals, read back from prefs, include the pickups of this run.
        Assert.Equal(5, GameData.healthBags);
        Assert.Equal(4, GameData.landmines);
        Assert.Contains("ShowFullScreenAd:15", Platform.events);
        Assert.Contains("showFullScreenSmall", Platform.events);

        // Continue revives; endless runs show the record, new only when strictly longer.
        click(failed.btContinue);
        Assert.True(inState(H_GameStatePlaying.getInstance()));
        Assert.False(car.hasDie);
        EngineHost.run(70);
        ctrl.isEndless = true;
        foreach (bool longer in new[] { true, false })
        {
            die();
            distance = (int)H_Taximeter.instance.distance;
            // One below the distance makes this run strictly longer; equal makes it not a new
            // record.
            GameData.endless_H_max_distance = longer ? distance - 1 : distance;
            click(sure.btCancel);
            // Continue cleared the pickups already saved.
            Assert.Equal(money + 30, GameData.money);
            Assert.Equal(longer, UIGameFailed.instance.isNewRecord);
            Assert.Equal(longer, failed.ojNewRecord.active);
            Assert.True(failed.txtRecord.gameObject.active);
            Assert.False(failed.txtDistance.gameObject.active);
            // Either way the saved maximum ends equal to this distance.
            Assert.Equal(distance, GameData.endless_H_max_distance);
            click(failed.btContinue);
            EngineHost.run(70);
        }
        die();
        click(sure.btCancel);
        click(failed.btExit);
        TestGame.settle();
        // Exit requests a video ad and loads the menu, scene 0.
        Assert.Contains("ShowVideoAd:23", Platform.events);
        Assert.Equal(0, Application.loadedLevel);

        play();
        die();
        click(sure.btCancel);
        click(failed.btRestart);
        TestGame.settle();
        // Restart loads the garage, scene 1.
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void winShowsTheResultThenRetryNextOrLottery()
    {
        play();
        Platform.events.Clear();
        GameController.willAutoShowLimitedTimeOffer = true;
        GameController.willAutoShowRateDialog = true;
        win();
        Assert.True(car.hasArrived);
        Assert.True(ctrl.hasPassedThisLevel);
        // Winning mission 1 advances the career level and the unlocked mission to 2.
        Assert.Equal(2, GameController.getCareerLevel());
        Assert.Equal(2, GameData.unlockedMission);
        Assert.True(inState(H_GameStateOver.getInstance()));
        Assert.Same(UIGameComplete.instance, top);
        // Right after the win, the result animation is still running.
        Assert.False(ctrl.hasResultAnimOver);

        // A press and release skips the result once: the offer wins over the rating dialog.
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        EngineHost.setMouseButton(0, false);
        EngineHost.run(3);
        Assert.True(ctrl.hasResultAnimOver);
        Assert.Equal(ctrl.moneyAdd.ToString(), complete.txtMoney.text);
        Assert.Equal(GameController.endGameUnlockHint, complete.txtUnlockHint.text);
        Assert.NotEqual("", complete.txtUnlockHint.text);
        Assert.Same(UILimitedTimeOfferDialog.instance, top);
        // The rate flag is still set; it is cleared next, and closing the offer is expected to
        // return to the complete screen.
        Assert.True(GameController.willAutoShowRateDialog);
        GameController.willAutoShowRateDialog = false;
        click(UILimitedTimeOfferDialog.instance.uiGetter.btClose);
        Assert.Same(UIGameComplete.instance, top);

        click(complete.btLottery);
        Assert.False(ctrl.ojFog.active);
        // The lottery hides the fog and grants one spin.
        Assert.Equal(1, UILottery.instance.rotateCount);
        Assert.Same(UILottery.instance, top);
        click(UILottery.instance.uiGetter.btBack);

        // Retry replays mission 1, which is played in scene 2 directly.
        click(complete.btRetry);
        TestGame.settle();
        // Retry sets the career level back to 1 and returns to the prepare state.
        Assert.Equal(1, GameController.getCareerLevel());
        Assert.True(inState(H_GameStatePrepare.getInstance()));

        // Here the result runs out by itself; Next requests a video ad and loads the menu.
        play(false);
        win();
        EngineHost.run(70);
        Assert.True(ctrl.hasResultAnimOver);
        click(complete.btNext);
        TestGame.settle();
        Assert.Contains("ShowVideoAd:23", Platform.events);
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>Wins mission 9, then the final mission 10: each gets its free spin and its Retry.</summary>
    [Fact]
    public void retryAndFreeSpinReferToTheMissionJustWon()
    {
        TestGame.load(2);
        foreach (int mission in new[] { 9, 10 })
        {
            GameController.setCareerLevel(mission);
            play(false);
            win();
            EngineHost.run(70);
            // Winning 9 advances to 10, and winning the final mission 10 stays at 10.
            Assert.Equal(10, GameController.getCareerLevel());
            click(complete.btLottery);
            Assert.Equal(1, UILottery.instance.rotateCount);
            click(UILottery.instance.uiGetter.btBack);
            click(complete.btRetry);
            TestGame.settle();
            // Retry goes back to the mission just won, not the level shown after the win.
            Assert.Equal(mission, GameController.getCareerLevel());
            // The scene is reloaded so the next mission starts from a new scene 2.
            Application.LoadLevel(2);
            EngineHost.run(2);
        }
    }
}
