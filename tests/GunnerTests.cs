/*
 * Exercises gunner scene 3. play loads the scene and lets the caller change GameStateController
 * flags before the 140 frames that run past the drive-in. press, drag and touch feed mouse and
 * touch input one frame at a time. assertAngles compares Euler angles through Mathf.DeltaAngle, so
 * 330 equals -30 and 331 equals -29. Tests then call the game's own methods, such as shakes,
 * backlash, onAttacked and onGameOver, and check the camera, HUD bars, saved progress and the next
 * scene.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The gunner scene (scene 3): the drive-in, the look, the shakes, the car's health and the win,
/// driven through the scene with the mouse, touches and the game's own calls.
/// </summary>
public class GunnerTests
{
    static CameraController cam { get { return CameraController.instance; } }
    static UIBase top { get { return UISwitcher.instance.getCurrentUI(true); } }

    /// <summary>Loads scene 3, lets setup change the game flags, and runs past the drive-in.</summary>
    static GameStateController play(System.Action<GameStateController> setup = null)
    {
        TestGame.load(3);
        if (setup != null)
        {
            // Flags set here are in place before any of the 140 frames run, so they apply when the
            // drive-in ends.
            setup(GameStateController.instance);
        }
        EngineHost.run(140);
        return GameStateController.instance;
    }

    static void press(int button)
    {
        // The button is held for one frame and released for one, two steps in all.
        EngineHost.setMouseButton(button, true);
        EngineHost.step();
        EngineHost.setMouseButton(button, false);
        EngineHost.step();
    }

    static void drag(float x, float y, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            // Each frame adds the offset to the current mouse position; for example, drag(-200,
            // 200, 8) moves 1600 px left and 1600 px up in total.
            EngineHost.setMousePosition(Input.mousePosition + new Vector3(x, y, 0));
            EngineHost.step();
        }
    }

    static void touch(int id, float x, float y, TouchPhase phase)
    {
        // Each call replaces every active touch with this single one.
        EngineHost.setTouches(new Touch(id, new Vector2(x, y), Vector2.zero, phase));
        EngineHost.step();
    }

    static void assertAngles(float x, float y, Transform t)
    {
        // Uses DeltaAngle to two decimals, so wrapped angles compare by their shortest difference.
        Assert.Equal(0, Mathf.DeltaAngle(x, t.eulerAngles.x), 2);
        Assert.Equal(0, Mathf.DeltaAngle(y, t.eulerAngles.y), 2);
    }

    [Fact]
    public void driveInMountsWeaponsBrakesSkipsToTheFadeOnceAndHandsOver()
    {
        TestGame.fresh();
        // The game state is set before the scene loads, so the drive-in builds this car and these
        // weapons.
        GameController.carType = 2;
        GameController.gunType = 1;
        GameController.rocketType = 4;
        Application.LoadLevel(3);
        EngineHost.run(2);
        CarInController carIn = CarInController.instance;
        Transform car = carIn.carHolder.GetChild(0);
        // Car type 2, gun 1 and rocket 4 appear as Car_3, gun2 and rocket5 prefabs.
        Assert.Equal("Car_3_Root(Clone)", car.name);
        // The weapon holder is parented to the holder point of the car that was built.
        Assert.Same(car.GetComponent<P_WeaponHolderPointGetter>().holderPoint, carIn.weaponHolder.parent);
        Assert.Equal("gun2_point(Clone)", carIn.weaponHolder.GetChild(0).name);
        Assert.Equal("rocket5_Point(Clone)", carIn.weaponHolder.GetChild(1).name);
        Assert.False(cam.enabled);
        Assert.True(carIn.animation.IsPlaying("car_in"));
        Assert.True(H_Car.instance.forwardWheels[0].localEulerAngles.x > 1);
        // A single look direction of LEFT gives the yaw of 270 that is checked at handover.
        GameStateController.instance.canLookDirections = new CarDirection[] { CarDirection.LEFT };

        EngineHost.run(45);
        Assert.Equal("CAR_BRAKE", AudioController.instance.audioSound.lastOneShot);
        // After 45 frames the brake sound has played but no fade has started; the press below
        // starts it.
        Assert.False(carIn.imgBlack.animation.isPlaying);
        press(0);
        Assert.True(carIn.imgBlack.animation.isPlaying);
        EngineHost.run(15);
        // A second press, and the drive-in's own end at 2.5 s, start no second fade.
        press(0);
        EngineHost.run(5);
        // At handover the camera takes over at (0, 2.5, 0) facing LEFT, the drive-in car is
        // hidden, and the playing UI is in front.
        Assert.True(cam.enabled);
        Assert.False(carIn.carHolder.gameObject.active);
        Assert.Equal(new Vector3(0, 2.5f, 0), cam.transform.position);
        assertAngles(0, 270, cam.transform);
        Assert.Same(UIPlaying.instance, top);
        Assert.True(cam.cameraHolder.animation.IsPlaying("camera_in"));
        Assert.False(carIn.animation.isPlaying);
        EngineHost.run(10);
        // The fade keeps running past one second after the handover.
        Assert.True(carIn.imgBlack.animation["img_black_fade"].time > 1);

        EngineHost.run(30);
        // Thirty frames later the drive-in controller is gone and the camera has no parent.
        Assert.Null(CarInController.instance);
        Assert.True(cam != null && cam.transform.parent == null);
    }

    [Fact]
    public void lookTurnsByDragAndTouchWithinTheTwoDirectionWindowAndFreezesWhenPaused()
    {
        GameStateController state = play(s =>
        {
            s.isClampCameraAngle = true;
            s.isTwoDirecontStartLookLeft = true;
            s.canLookDirections = new CarDirection[] { CarDirection.RIGHT, CarDirection.BACK };
        });
        // With these flags the camera starts at yaw 90.
        assertAngles(0, 90, cam.transform);
        // The saved sensitivity 0.5 is 60 and 15 per inch; at 200 dpi 20 px turns 6, 100 px down 7.5.
        EngineHost.setMousePosition(new Vector3(400, 240, 0));
        EngineHost.setMouseButton(1, true);
        EngineHost.step();
        drag(20, -100);
        // A drag of 20 px right and 100 px down gives yaw 90 + 6 = 96 and pitch 7.5 downward.
        assertAngles(7.5f, 96, cam.transform);
        drag(200, 0);
        // A 200 px jump in one frame turns only 10 degrees, from 96 to 106, not the 60 that one
        // inch at 60 per inch would give.
        assertAngles(7.5f, 106, cam.transform);
        // The window for start-look-left is 45..225 around yaw 90; pitch stops at the up clamp 30.
        drag(-200, 200, 8);
        // Eight frames left and up stop at the window edge 45 and the up clamp, pitch 330 (-30).
        assertAngles(330, 45, cam.transform);
        // With the angle clamped, forward (yaw 0) is outside the 45..225 window and back (180) is
        // inside.
        Assert.False(cam.isPosCanHitWhenClampAngle(Vector3.forward));
        Assert.True(cam.isPosCanHitWhenClampAngle(Vector3.back));
        // One look direction allows 45 degrees each side, three allow 135.
        cam.setStartRotation(CarDirection.LEFT, 1);
        drag(-200, 0, 8);
        // One direction around LEFT (270) gives 225..315; dragging left stops at 225.
        assertAngles(0, 225, cam.transform);
        cam.setStartRotation(CarDirection.LEFT, 3);
        drag(200, 0, 15);
        // Three directions give 270 ± 135; dragging right wraps past 360 and stops at 405, shown
        // as 45.
        assertAngles(0, 45, cam.transform);
        cam.startLerpRotate(0.5f);
        EngineHost.run(20);
        // The lerp brings the camera back to its start rotation, yaw 270 and pitch 0, within 20
        // frames.
        assertAngles(0, 270, cam.transform);

        cam.setSensitivity(1);
        drag(20, 0);
        // At sensitivity 1, 20 px turns 9 degrees instead of 6.
        assertAngles(0, 279, cam.transform);

        // Touch (dpi read at Start stays 200): finger 0 starts on the HUD stick (centre 96, 96, half
        // size 60), walks with it and is locked; finger 1 turns 20 px, 9 degrees.
        EngineHost.platform = RuntimePlatform.IPhonePlayer;
        EngineHost.setTouches(new Touch(0, new Vector2(96, 96), Vector2.zero, TouchPhase.Began), new Touch(1, new Vector2(500, 240), Vector2.zero, TouchPhase.Began));
        EngineHost.step();
        EngineHost.setTouches(new Touch(0, new Vector2(136, 96), Vector2.zero, TouchPhase.Moved), new Touch(1, new Vector2(520, 240), Vector2.zero, TouchPhase.Moved));
        EngineHost.step();
        assertAngles(0, 288, cam.transform);
        // Finger 0 moving the stick 40 px moves the camera forward rather than turning it.
        Assert.True(cam.transform.position.z > 0.1f);
        // Released, finger 0 is free: pressed again off the widgets it turns the camera.
        touch(0, 136, 96, TouchPhase.Ended);
        touch(0, 300, 240, TouchPhase.Began);
        touch(0, 320, 240, TouchPhase.Moved);
        assertAngles(0, 297, cam.transform);
        state.isPauseGame = true;
        touch(0, 400, 240, TouchPhase.Moved);
        // While paused, touch movement leaves the angles at 297.
        assertAngles(0, 297, cam.transform);
    }

    [Fact]
    public void shakesPlayOnTheirLayersAndRecoilSettlesWithinTheClamps()
    {
        play();
        Animation holder = cam.cameraHolder.animation;
        Animation blood = UIPlaying.instance.uiGetter.imgBlood.animation;
        cam.shakeDamaged();
        // A hit plays the damaged shake on the holder and the blood flash on the HUD.
        Assert.True(holder.IsPlaying("camera_shake_damaged") && blood.isPlaying);
        EngineHost.run(3);
        cam.shakeDamaged();
        Assert.Equal(0.1f, blood["ui_blood_flash"].time, 3);
        cam.shakeExplode(true);
        cam.shakeExplode(false);
        cam.rocketEmitShake();
        Assert.True(holder.IsPlaying("camera_shake_explode_little") && holder.IsPlaying("camera_shake_explode"));
        // The explosions, the little and the full one, and the rocket emit shake play together; by
        // now the damaged shake has stopped.
        Assert.True(holder.IsPlaying("camera_shake_rocket_emit") && !holder.IsPlaying("camera_shake_damaged"));
        cam.carDieShake();
        Assert.True(holder.IsPlaying("camera_car_die"));
        cam.shake();
        Assert.True(holder.IsPlaying("camera_shake"));

        // Each shot kicks 1.5 degrees up and it settles at 10 degrees a second.
        for (int i = 0; i < 5; i++)
        {
            cam.simulateBacklash();
        }
        // Five kicks of 1.5 degrees give 7.5 degrees up, which is 352.5.
        assertAngles(352.5f, 0, cam.transform);
        EngineHost.run(10);
        // At 30 frames a second, 10 frames settle 10/3 degrees, leaving 7.5 - 10/3 = 25/6 degrees
        // up.
        assertAngles(-25 / 6f, 0, cam.transform);
        EngineHost.run(20);
        // Recovery stops at the pre-kick pitch and does not overshoot.
        assertAngles(0, 0, cam.transform);
        // One degree below the up clamp of 30 only one degree of kick fits, and only that settles.
        cam.transform.eulerAngles = new Vector3(-29, 0, 0);
        cam.simulateBacklash();
        // Pitch -29 is shown as 331; the kick stops at 330.
        assertAngles(330, 0, cam.transform);
        EngineHost.run(30);
        assertAngles(331, 0, cam.transform);
    }

    [Fact]
    public void carTakesItsStatsHealsAndItsDeathEndsTheGameOnceAsLost()
    {
        TestGame.fresh();
        GameController.carType = 1;
        // Car 1 with levels 2, 0 and 3; the expected stats come from the same levels passed to
        // getAllCarProperty.
        GameController.carLevelList[1, 0] = 2;
        GameController.carLevelList[1, 2] = 3;
        Application.LoadLevel(3);
        EngineHost.run(140);
        Car car = Car.instance;
        CarProperty property = PropertyData.getAllCarProperty(1, new int[] { 2, 0, 3 });
        Assert.Equal(property.health, car.healFlag);
        // The warning distance is stored squared and includes 4 added to the range.
        Assert.Equal((property.warnigRange + 4) * (property.warnigRange + 4), Warning.instance.sqrWarnigDistance, 3);
        GUITexture bar = UIPlaying.instance.uiGetter.imgHealth;

        car.onAttacked(property.health / 2);
        // Half the health shows a 100 px bar, so the full bar is 200 px.
        Assert.Equal(100, bar.pixelInset.width, 3);
        car.addHealth(property.health);
        // Healing by a full health's worth is capped at the maximum.
        Assert.Equal(property.health, car.healFlag);
        Assert.Equal(200, bar.pixelInset.width, 3);
        car.onAttacked(property.health + 10);
        car.onAttacked(10);
        // Overkill and a further hit leave the health at 0, not below, with the car dead and the
        // game over.
        Assert.True(car.hasDie && GameStateController.instance.hasOver && car.healFlag == 0);
        Assert.True(cam.cameraHolder.animation.IsPlaying("camera_car_die"));
        EngineHost.setMouseButton(1, true);
        drag(20, -100, 2);
        // After death, mouse drags no longer turn the camera.
        assertAngles(0, 0, cam.transform);
        TestGame.settle(30);
        Assert.Same(UIGameFailed.instance, top);
        car.reset();
        // reset revives the car at full health.
        Assert.True(!car.hasDie && car.healFlag == property.health);

        TestGame.click(UIGameFailed.instance.uiGetter.btExit);
        TestGame.settle(40);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void winPassesTheMissionSavesStopsTheRunAndLeadsToTheGarage()
    {
        GameStateController state = play();
        // Career level 3 with mission 2 unlocked; a win must move both forward.
        GameController.setCareerLevel(3);
        GameData.unlockedMission = 2;
        // The stick walks the camera forward until a win with the first wave's creator mid-task;
        // then nothing moves any more.
        EngineHost.setMousePosition(new Vector3(96, 150, 0));
        EngineHost.setMouseButton(0, true);
        EngineHost.run(10);
        Assert.True(cam.transform.position.z > 1.4f);
        Zombie zombie = ZombieListGetter.instance.currentZombies[0];
        // A win followed by a loss: the second call is ignored, so no death animation starts and
        // later bites do nothing.
        state.onGameOver(true);
        state.onGameOver(false);
        Vector3 camPos = cam.transform.position, zombiePos = zombie.transform.position;
        Car.instance.onAttacked(50);
        Assert.Equal(Car.instance.property_health, Car.instance.healFlag);
        Assert.False(cam.cameraHolder.animation.IsPlaying("camera_car_die"));
        TestGame.settle(70);
        Assert.Same(UIGameComplete.instance, top);
        // After the win, the camera and the zombie are frozen where they were.
        Assert.True(cam.transform.position == camPos && zombie.transform.position == zombiePos);
        Assert.Single(ZombieListGetter.instance.currentZombies);
        EngineHost.setMouseButton(0, false);
        EngineHost.reloadPlayerPrefs();
        GameData.loadAllData();
        // Both read back as 4 from the saved prefs: the career level advanced from 3, and the
        // unlocked mission followed it up from 2.
        Assert.Equal(4, GameController.getCareerLevel());
        Assert.Equal(4, GameData.unlockedMission);

        TestGame.click(UIGameComplete.instance.uiGetter.btRetry);
        TestGame.settle(40);
        // Retry on the gunner win screen loads scene 1, the garage.
        Assert.Equal(1, Application.loadedLevel);
    }
}
