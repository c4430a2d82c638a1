/*
 * Drives the garage scene through the TestGame and EngineHost helpers. Each test either loads
 * scene 1 or first sets GameData and GameController and then loads it. It clicks MyButton widgets,
 * steps frames with settle or run, and asserts on the UI getters, the switchers, GameData and the
 * loaded level. The static properties look up their singleton on every access, so each read sees
 * the instance current at that moment. openUpgrade and clickAndSettle wrap the click-then-wait
 * pattern that the upgrade screen's hide/show switch needs. reloadSave reads stored prefs back, so
 * a test checks what was persisted rather than what sits in memory.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The garage (scene 1): buying, upgrading and choosing cars, guns and rockets, driven through
/// the scene with clicks, keys and axes.
/// </summary>
public class GarageTests
{
    static P_UICarportGetter carport { get { return P_UICarport.instance.uiGetter; } }
    static P_UIUpgradeGetter upgrade { get { return P_UIUpgrade.instance.uiGetter; } }
    static UIHeadGetter head { get { return UIHead.instance.uiGetter; } }
    /// <summary>
    /// The UI the switcher reports as current; tests compare it with Assert.Same to tell which
    /// screen or dialog is in front.
    /// </summary>
    static UIBase top { get { return UISwitcher.instance.getCurrentUI(true); } }

    /// <summary>Loads the garage and opens the upgrade screen: 0 car, 1 gun, 2 rocket.</summary>
    static void openUpgrade(int kind)
    {
        // Each call starts with TestGame.load(1), so a second call in the same test reopens from
        // the garage rather than from the previous upgrade screen.
        TestGame.load(1);
        // Any kind other than 0 or 1 falls through to the rocket button.
        TestGame.click(kind == 0 ? carport.btUpgradeCar : kind == 1 ? carport.btUpgradeGun : carport.btUpgradeRocket);
        TestGame.settle(30);
    }

    /// <summary>Clicks and waits for the hide/show switch of the upgrade screen to end.</summary>
    static void clickAndSettle(MyButton bt)
    {
        TestGame.click(bt);
        // 35 frames rather than the 30 used on opening; the walk test shows the old item name
        // still showing right after the click and the new one only after this wait.
        TestGame.settle(35);
    }

    static void reloadSave()
    {
        // Prefs are reloaded first so that loadAllData reads the stored values into GameData.
        EngineHost.reloadPlayerPrefs();
        GameData.loadAllData();
    }

    [Fact]
    public void enterShowsMoneySavedSelectionAndCanBuyBadges()
    {
        TestGame.fresh();
        // These values are set before LoadLevel so the garage reads them on entry.
        GameData.money = 2345;
        GameData.unlockedMission = 2;
        GameData.boughtRocketList[1] = true;
        GameController.carType = 1;
        GameController.gunType = 2;
        GameController.rocketType = 3;
        Application.LoadLevel(1);
        EngineHost.run(2);

        Assert.Equal("2345", head.txtMoney.text);
        // The test leaves isUnityAds unset, so the ads button stays hidden; the coin reward test
        // turns it on.
        Assert.False(head.btUnityAds.gameObject.active);
        P_GameStateController state = P_GameStateController.instance;
        Assert.Same(state.carSwitcher.prefabList[1], state.carSwitcher.currentShow);
        Assert.Same(state.gunSwitcher.prefabList[2], state.gunSwitcher.currentShow);
        Assert.Same(state.rocketSwitcher.prefabList[3], state.rocketSwitcher.currentShow);
        Assert.True(state.rocketSwitcher.prefabList[3].active);
        Assert.Same(P_UICarport.instance, top);
        // Mission 2 unlocks cars 0-1, guns 0-2 and rockets 0-1; the first of each and rocket 1 are bought.
        Assert.Equal("1", carport.txtCanBuyNum_Car.text);
        // Guns 0-2 unlocked minus gun 0 bought gives 2; rockets 0-1 are both bought, so the rocket
        // badge is hidden instead of showing 0.
        Assert.Equal("2", carport.txtCanBuyNum_Gun.text);
        Assert.False(carport.ojCanBuyNum_Rocket.active);
        Assert.True(carport.ojCanBuyNum_Car.active);
    }

    [Fact]
    public void dragTurnsCameraHolderAndScrollZoomsWithinClamps()
    {
        TestGame.load(1);
        P_TransformCamera cam = P_TransformCamera.instance;
        EngineHost.setMousePosition(new Vector3(400, 300, 0));
        EngineHost.setMouseButton(0, true);
        EngineHost.setAxis("Mouse X", 0.02f);
        // A pitch input of -5 per frame for 60 frames is far past the clamp, so the pitch must
        // stop at maxUpDownAngle.
        EngineHost.setAxis("Mouse Y", -5f);
        EngineHost.setAxis("Mouse ScrollWheel", 1f);
        EngineHost.run(60);

        // The yaw follows the drag from its start at 30; the pitch and zoom stop at their clamps.
        Assert.InRange(cam.cameraHolder.eulerAngles.y, 50f, 80f);
        Assert.Equal(cam.maxUpDownAngle, cam.cameraHolder.eulerAngles.x, 0);
        // Zoom moves the camera along local z, where the distance to the target is negative; a
        // full scroll for 60 frames ends at the minimum distance.
        Assert.Equal(-cam.minDistanceToTarget, cam.transform.localPosition.z, 1);
    }

    [Fact]
    public void upgradeScreenWalksItemsWithSwitcherCameraAndStateView()
    {
        openUpgrade(1);
        P_WeaponSwitcher guns = P_GameStateController.instance.gunSwitcher;
        Assert.Same(P_UIUpgrade.instance, top);
        // Opening an upgrade screen takes the camera out of its normal state.
        Assert.NotEqual(P_TransformCamera.STATE_NORMAL, P_TransformCamera.instance.state);
        Assert.Equal("Pistol", upgrade.txtName.text);
        Assert.True(upgrade.ojPropertyBar.active);
        Assert.Equal("Ammo Cap.", upgrade.upgradeItems[0].txtName.text);

        TestGame.click(upgrade.btNext);
        // Right after Next, the screen is in SWITCH_HIDE and still names the old item; the new
        // item appears only after the settle below.
        Assert.Equal(P_UIUpgrade.SwitchState.SWITCH_HIDE, P_UIUpgrade.instance.switchState);
        Assert.Equal("Pistol", upgrade.txtName.text);
        TestGame.settle(35);
        Assert.Same(guns.prefabList[1], guns.currentShow);
        Assert.True(P_TransformCamera.instance.isSmoothToNextFeature);
        Assert.Equal("Uzi", upgrade.txtName.text);
        // Uzi is unlocked but not bought, so the buy panel with its price of 800 replaces the
        // property bar.
        Assert.True(upgrade.ojBuy.active);
        Assert.False(upgrade.ojPropertyBar.active);
        Assert.Equal("800", upgrade.txtPrice.text);

        clickAndSettle(upgrade.btNext);
        Assert.Equal("M16", upgrade.txtName.text);
        // At the default mission M16 is still locked, so an unlock button shows and the buy panel
        // does not.
        Assert.True(upgrade.btUnlock.gameObject.active);
        Assert.False(upgrade.ojBuy.active);

        // Rockets: the stars follow the item, power then range.
        openUpgrade(2);
        Assert.Equal(new[] { true, false, false, false, false }, System.Array.ConvertAll(upgrade.imgStarsPower, s => s.enabled));
        // From the first rocket, Last wraps to the end of the list, Nuke, which has every range
        // star.
        clickAndSettle(upgrade.btLast);
        Assert.Equal("Nuke", upgrade.txtName.text);
        Assert.All(upgrade.imgStarsRange, s => Assert.True(s.enabled));
    }

    [Fact]
    public void buyAnUnlockedItemOrOpenTheStoreWhenShort()
    {
        openUpgrade(1);
        // Set after opening, so it takes effect when the next item is shown; mission 2 unlocks
        // guns 0-2.
        GameData.unlockedMission = 2;
        clickAndSettle(upgrade.btNext);
        // Buy only opens a confirm dialog; nothing is charged until OK.
        TestGame.click(upgrade.btBuy);
        Assert.Same(UISureDialog.instance, top);
        TestGame.click(UISureDialog.instance.uiGetter.btOk);
        // The default 1000 minus the Uzi's 800 leaves 200.
        Assert.Equal(1000 - 800, GameData.money);
        Assert.True(GameData.boughtGunList[1]);
        Assert.Equal("UPGRADE", AudioController.instance.audioSound.lastOneShot);
        TestGame.settle(35);
        Assert.True(upgrade.ojPropertyBar.active);

        clickAndSettle(upgrade.btNext);
        // M16 costs more than the 200 left, so OK opens the store as a dialog, and the money and
        // bought flag stay unchanged.
        TestGame.click(upgrade.btBuy);
        TestGame.click(UISureDialog.instance.uiGetter.btOk);
        TestGame.settle(5);
        Assert.Same(UIStore.instance, top);
        Assert.True(UIStore.instance.isDialog);
        Assert.Equal(200, GameData.money);
        Assert.False(GameData.boughtGunList[2]);
    }

    [Fact]
    public void unlockEarlyBuysAtPricePlusExtraAndLaterGoesBack()
    {
        openUpgrade(0);
        GameData.money = 30000;
        // From car 0, Last wraps to car 4, the car whose bought flag is checked below.
        clickAndSettle(upgrade.btLast);
        TestGame.click(upgrade.btUnlock);
        TestGame.settle(5);
        Assert.Same(P_UIUnlockBuyDialog.instance, top);
        string title = P_UIUnlockBuyDialog.instance.uiGetter.txtUnlock_BuyTitle.text;
        Assert.Contains("Complete Mission 7", title);
        // Unlocking early charges 24000, which is the 20000 price plus 4000; 30000 - 24000 leaves
        // the 6000 asserted next.
        Assert.Contains("24000 (original: 20000)", title);
        TestGame.click(P_UIUnlockBuyDialog.instance.uiGetter.btUnlock_Buy);
        Assert.Equal(6000, GameData.money);
        Assert.True(GameData.boughtCarList[4]);
        TestGame.settle(35);
        Assert.Same(P_UIUpgrade.instance, top);

        // Last again moves to car 3; Later closes the dialog without charging or buying.
        clickAndSettle(upgrade.btLast);
        TestGame.click(upgrade.btUnlock);
        TestGame.settle(5);
        TestGame.click(P_UIUnlockBuyDialog.instance.uiGetter.btLater);
        TestGame.settle(5);
        Assert.Same(P_UIUpgrade.instance, top);
        Assert.Equal(6000, GameData.money);
        Assert.False(GameData.boughtCarList[3]);
    }

    [Fact]
    public void upgradeRaisesLevelAtTablePriceAndMaxedRowIgnoresInput()
    {
        TestGame.load(1);
        // Row 1 of car 0 is preset to level 5, the level the test treats as maxed.
        GameController.carLevelList[0, 1] = 5;
        TestGame.click(carport.btUpgradeCar);
        TestGame.settle(30);
        TestGame.click(upgrade.btUpgradeList[0]);
        Assert.Same(UISureDialog.instance, top);
        // The confirm text is the table entry [0,0,0] followed by " Upgrade?"; the same entry is
        // charged below.
        Assert.Equal(GameController.carUpgradePriceList[0, 0, 0] + " Upgrade?", UISureDialog.instance.uiGetter.txtDescribe.text);
        TestGame.click(UISureDialog.instance.uiGetter.btOk);
        TestGame.settle(5);
        Assert.Equal(1, GameController.carLevelList[0, 0]);
        Assert.Equal(1000 - GameController.carUpgradePriceList[0, 0, 0], GameData.money);
        // After one level, the row's progress bar is 20 pixels wide.
        Assert.Equal(20f, upgrade.upgradeItems[0].imgLevelProgress.pixelInset.width);

        // A click on the maxed row opens no dialog, and its level stays 5.
        TestGame.click(upgrade.btUpgradeList[1]);
        Assert.Same(P_UIUpgrade.instance, top);
        Assert.Equal(5, GameController.carLevelList[0, 1]);
    }

    [Fact]
    public void storeShowsPacksAndPaysOnlyWhenBillingPays()
    {
        TestGame.load(1);
        TestGame.click(head.btStore);
        TestGame.settle(5);
        UIStoreGetter store = UIStore.instance.uiGetter;
        Assert.Same(UIStore.instance, top);
        // The shared head shows the balance, so the store's own head is hidden.
        Assert.False(store.ojHead.active);
        Assert.Equal("1000", head.txtMoney.text);
        // Each pack label shows its entry of Platform.COINS_ADD, in order.
        Assert.Equal(System.Array.ConvertAll(Platform.COINS_ADD, c => c.ToString()), System.Array.ConvertAll(store.txtMoneyAddList, t => t.text));

        // Without billingPaysForTest, a purchase only records the platform event and adds no
        // coins.
        TestGame.click(store.btBuyList[1]);
        Assert.Equal("buyCoins:1", Platform.events[Platform.events.Count - 1]);
        Assert.Equal(1000, GameData.money);

        Platform.billingPaysForTest = true;
        TestGame.click(store.btBuyList[2]);
        // With billing paying, both the money and the shared head label rise by COINS_ADD[2].
        Assert.Equal(1000 + Platform.COINS_ADD[2], GameData.money);
        Assert.Equal((1000 + Platform.COINS_ADD[2]).ToString(), head.txtMoney.text);

        TestGame.click(store.btBack);
        TestGame.settle(5);
        Assert.Same(P_UICarport.instance, top);
    }

    [Fact]
    public void leavingKeepsBoughtSelectionRevertsOtherSavesAndLoadsMenu()
    {
        TestGame.load(1);
        // Car 2 is marked bought, so the two Next clicks below land on a car that can be kept.
        GameData.boughtCarList[2] = true;
        TestGame.click(carport.btUpgradeCar);
        TestGame.settle(30);
        clickAndSettle(upgrade.btNext);
        clickAndSettle(upgrade.btNext);
        TestGame.click(head.btBack);
        TestGame.settle(35);
        Assert.Same(P_UICarport.instance, top);
        Assert.Equal(2, GameController.carType);
        // Reloading the save proves that leaving stored the selection, not only set it in memory.
        reloadSave();
        Assert.Equal(2, GameController.carType);

        // Escape on an unbought car puts the car shown on entry back.
        TestGame.click(carport.btUpgradeCar);
        TestGame.settle(30);
        clickAndSettle(upgrade.btNext);
        // One Next moves to car 3, which is not bought; Back restores car 2 as both the type and
        // the car shown.
        TestGame.pressBack(35);
        Assert.Same(P_UICarport.instance, top);
        Assert.Equal(2, GameController.carType);
        P_CarSwitcher cars = P_GameStateController.instance.carSwitcher;
        Assert.Same(cars.prefabList[2], cars.currentShow);

        GameData.money = 4321;
        // The focus-lost message sent to every object persists money; the reload reads 4321 back.
        EngineHost.sendMessageToAll("OnApplicationFocus", false);
        reloadSave();
        Assert.Equal(4321, GameData.money);

        TestGame.click(head.btBack);
        // The curtain starts at once, but scene 0 is only loaded after the wait.
        Assert.True(UISwitcher.instance.cameraCurtain.enabled);
        TestGame.settle(60);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void playLoadsNextSceneThroughDoor()
    {
        TestGame.load(1);
        // The highway scene's own tests build it; here only its loading is seen.
        bool built = false;
        // The scene 2 builder is replaced by one that only sets a flag, so this test sees the load
        // without running the highway.
        EngineHost.registerScene(2, () => built = true);
        TestGame.click(carport.btPlay);
        Assert.True(UISwitcher.instance.cameraCurtain.enabled);
        // While the curtain runs, the level is still 1.
        Assert.Equal(1, Application.loadedLevel);
        TestGame.settle(60);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(built);
    }

    [Fact]
    public void coinRewardDialogCallsHandlerAndPaysOnHide()
    {
        TestGame.load(1);
        GameController.isUnityAds = true;
        UIHead.instance.ResetUnityAdsBtn(true);
        MyButton clicked = null;
        // The handler records which button closed the dialog and returns to the previous UI
        // itself.
        P_UIVideoCheckDialog.instance.showDialog(bt => { clicked = bt; UISwitcher.instance.backToLastUI(); });
        TestGame.settle(5);
        Assert.Same(P_UIVideoCheckDialog.instance, top);
        // Showing the dialog pays nothing yet.
        Assert.Equal(1000, GameData.money);

        TestGame.click(P_UIVideoCheckDialog.instance.uiGetter.btOk);
        Assert.Same(P_UIVideoCheckDialog.instance.uiGetter.btOk, clicked);
        TestGame.settle(5);
        Assert.Same(P_UICarport.instance, top);
        // After the dialog hides, 300 is added to the 1000, the ads button is hidden, and the new
        // balance is saved.
        Assert.Equal("1300", head.txtMoney.text);
        Assert.False(head.btUnityAds.gameObject.active);
        reloadSave();
        Assert.Equal(1300, GameData.money);
    }
}
