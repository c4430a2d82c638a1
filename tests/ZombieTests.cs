using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The gunner fight (scene 3): waves, zombies, radar, warnings, hits and the attack range,
/// then the gun and the rocket fired from the HUD, driven through the scene's creators, pools,
/// input and the game's own calls.
/// </summary>
public class ZombieTests
{
    static List<Zombie> zombies { get { return ZombieListGetter.instance.currentZombies; } }

    /// <summary>Loads scene 3 with the given waves and runs past the drive-in (the level starts at ~3.5 s).</summary>
    static ZombieWave play(params ZombieWaveData[] waves)
    {
        TestGame.load(3);
        ZombieLevel.instance.waveDataList = waves.Length > 0 ? waves : new ZombieWaveData[] { new ZombieWaveData(new float[] { 0, 1, 100, 1, 1 }) };
        EngineHost.run(140);
        return ZombieWave.instance;
    }

    /// <summary>One standing zombie of the type from the creator of a direction.</summary>
    static Zombie spawn(int type, CarDirection dir)
    {
        ZombieWave.instance.creatorList[(int)dir].createZombies(type, new float[] { 1 }, 1, 1);
        EngineHost.step();
        Zombie z = zombies[zombies.Count - 1];
        z.walkSpeed = 0;
        return z;
    }

    static void until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
        {
            EngineHost.step();
        }
    }

    [Fact]
    public void wavesGoToTheLeastCrowdedVisibleCreatorsCountDownAndTheFinalWaveWins()
    {
        TestGame.load(3);
        GameStateController state = GameStateController.instance;
        state.isClampCameraAngle = true;
        state.canLookDirections = new CarDirection[] { CarDirection.BACK, CarDirection.LEFT };
        // Wave 1: five L1 at 0.5 s, one L1 at 1.2 s, one L2 at 1.4 s (sub-kind 1), one L2 at 1.6 s.
        ZombieLevel.instance.waveDataList = new ZombieWaveData[] {
            new ZombieWaveData(new float[] { 0, 5, 0.5f, 0.5f, 1 }, new float[] { 0, 1, 1.2f, 1, 1 }, new float[] { 1, 1, 1.4f, 1, 0, 1 }, new float[] { 1, 1, 1.6f, 1, 1 }),
            new ZombieWaveData(new float[] { 2, 2, 0.5f, 2, 1 }) };
        ZombieWave wave = ZombieWave.instance;
        until(() => wave.isCreating);
        Assert.Equal("0/8", UIPlaying.instance.uiGetter.txtWave.text);

        EngineHost.run(60);
        Assert.Equal(8, zombies.Count);
        CarDirection first = zombies[0].creator.toCarDirection;
        Assert.All(zombies.GetRange(0, 5), z => Assert.Equal(first, z.creator.toCarDirection));
        // 5 more than the other visible direction is not within the L1 tolerance; L2 takes only the
        // exact minimum, so the two L2 split; hidden directions get none.
        CarDirection other = first == CarDirection.BACK ? CarDirection.LEFT : CarDirection.BACK;
        Assert.True(first == CarDirection.LEFT || first == CarDirection.BACK);
        Assert.Equal(other, zombies[5].creator.toCarDirection);
        Assert.Equal(CarDirection.BACK + (int)CarDirection.LEFT, zombies[6].creator.toCarDirection + (int)zombies[7].creator.toCarDirection);
        Assert.True(zombies[6].subKindModels[1].active && !zombies[6].subKindModels[0].active);
        Assert.Equal(200, UIPlaying.instance.uiGetter.imgWaveCreated.pixelInset.width, 3);
        GUIText hint = InfoHintController.instance.txtHint;
        Assert.False(hint.gameObject.active);
        EngineHost.run(20);
        Assert.True(hint.gameObject.active);
        Assert.Equal("Wave 1 coming", hint.text);
        Assert.Equal("ZOMBIE_WAVE_COMING", AudioController.instance.audioSound.lastOneShot);

        Zombie bonus = spawn(0, CarDirection.LEFT);
        bonus.isBonusZombie = true;
        bonus.onShoot(Vector3.zero, 1000);
        Assert.Equal(8, wave.currentWaveAmounts);
        state.isPauseCreateZombie = true;
        foreach (Zombie z in zombies.ToArray())
        {
            z.onLaserHit(1000);
        }
        Assert.True(ZombieLevel.instance.waveIndex == 1 && ZombieLevel.instance.isFinnalWave);
        Assert.Equal("0/2", UIPlaying.instance.uiGetter.txtWave.text);
        // Paused, neither the entry's delay nor a started creator moves on.
        EngineHost.run(30);
        Assert.Empty(zombies);
        state.isPauseCreateZombie = false;
        EngineHost.run(20);
        Assert.Equal(ObjectType.ZOMBIE_L3, zombies[0].type);
        state.isPauseCreateZombie = true;
        EngineHost.run(45);
        Assert.Single(zombies);
        state.isPauseCreateZombie = false;
        EngineHost.run(32);
        Assert.True(hint.gameObject.active && hint.text == "Final wave");
        foreach (Zombie z in zombies.ToArray())
        {
            z.onShoot(Vector3.zero, 1000);
        }
        // The hint hides 3 s after it showed.
        TestGame.settle(75);
        Assert.False(hint.gameObject.active);
        Assert.Same(UIGameComplete.instance, UISwitcher.instance.getCurrentUI(true));
    }

    [Fact]
    public void zombieWalksToTheCarAttacksAtIntervalsAndDiesOnceFromAHitOnAnyPart()
    {
        ZombieWave wave = play(new ZombieWaveData(new float[] { 0, 1, 0.1f, 1, 1 }), new ZombieWaveData(new float[] { 0, 1, 100, 1, 1 }));
        Zombie z = zombies[0];
        z.walkSpeed = 24;
        until(() => z.hasArriveCar);
        Assert.Equal(Radar.zombieNearCarDistance, z.getPos().magnitude, 3);
        Assert.Equal(100, Car.instance.healFlag);
        EngineHost.run(33);
        Assert.Equal(95, Car.instance.healFlag);
        Assert.True(CameraController.instance.cameraHolder.animation.IsPlaying("camera_shake_damaged"));
        EngineHost.run(30);
        Assert.Equal(90, Car.instance.healFlag);

        int dir = (int)z.creator.toCarDirection;
        Assert.Equal(1, Warning.instance.warningCountList[dir]);
        z.childColliders[1].onShoot(z.transform.position, 10);
        Assert.Equal(20, z.health);
        z.childColliders[0].onFlameBurn(25);
        Assert.True(z.hasDie && z.dieType == ZombieDieType.FLAME_BURN && !z.gameObject.active);
        Assert.Empty(zombies);
        Assert.Equal(0, Warning.instance.warningCountList[dir]);
        Assert.Equal(1, ZombieLevel.instance.waveIndex);
        z.childColliders[1].onShoot(z.transform.position, 100);
        Assert.Equal(1, wave.currentWaveAmounts);
        EngineHost.run(60);
        Assert.Equal(90, Car.instance.healFlag);
    }

    [Fact]
    public void radarPlacesTheNearestZombiePerDirectionAndTurnsWithTheCamera()
    {
        GameQuality.qualityLevel = QualityLevel.HIGH;
        play();
        Radar radar = Radar.instance;
        Assert.True(radar.gameObject.active);
        Zombie near = spawn(0, CarDirection.RIGHT);
        spawn(1, CarDirection.BACK);
        near.transform.position = new Vector3(6, 0, 0);
        EngineHost.run(16);
        // Range 5 + 4 = 9: (6 - 4) / (9 - 4) = 0.4 of the way from 0.1 to 0.5, x mirrored.
        Transform icon = radar.L1List[1];
        Assert.True(icon.renderer.enabled && icon.animation.IsPlaying("radar_object_flash"));
        Assert.True(Vector3.Distance(new Vector3(-0.26f, 0, 0), icon.localPosition) < 1e-4f);
        Assert.False(radar.L2List[2].renderer.enabled || radar.L1List[0].renderer.enabled);
        Assert.True(radar.renderDirComingFlags[2].enabled);
        Assert.False(radar.renderDirComingFlags[1].enabled || radar.renderDirComingFlags[0].enabled);

        near.walkSpeed = 10;
        EngineHost.run(16);
        Assert.True(icon.animation.IsPlaying("radar_object_attack"));
        Assert.True(Vector3.Distance(new Vector3(-0.1f, 0, 0), icon.localPosition) < 1e-4f);
        CameraController.instance.transform.eulerAngles = new Vector3(0, 90, 0);
        EngineHost.step();
        Assert.Equal(270, radar.transMap.localEulerAngles.z, 3);
    }

    [Fact]
    public void warningCountsANearZombieOnceFadesWithTheCameraAndResets()
    {
        play();
        Warning warning = Warning.instance;
        Zombie near = spawn(0, CarDirection.LEFT);
        spawn(0, CarDirection.LEFT);
        // 8 from its path's end at x = -4, within 5 + 4.
        near.transform.position = new Vector3(-12, 0, 0);
        EngineHost.run(32);
        Assert.Equal(new int[] { 0, 0, 0, 1 }, warning.warningCountList);
        Assert.True(warning.isWarning && warning.warningViewList[3].enabled && !warning.warningViewList[0].enabled);

        // 30 degrees off the indicator at 270, less the 10-degree dead zone, over 57.5.
        CameraController.instance.transform.eulerAngles = new Vector3(0, 240, 0);
        EngineHost.step();
        Assert.Equal(20 / 57.5f, warning.warningViewMatList[3].color.a, 3);
        CameraController.instance.transform.eulerAngles = new Vector3(0, 265, 0);
        EngineHost.step();
        Assert.Equal(0, warning.warningViewMatList[3].color.a);

        warning.reset();
        Assert.Equal(new int[4], warning.warningCountList);
        Assert.False(warning.isWarning || warning.warningViewList[3].enabled);

        // A near bonus zombie is not counted, so no warning is left on once it dies.
        Zombie bonus = spawn(0, CarDirection.LEFT);
        bonus.isBonusZombie = true;
        bonus.transform.position = new Vector3(-12, 0, 0);
        EngineHost.run(32);
        bonus.onShoot(Vector3.zero, 1000);
        Assert.Equal(new int[4], warning.warningCountList);
        Assert.False(warning.isWarning || warning.warningViewList[3].enabled);
    }

    [Fact]
    public void bulletsCastBetweenStepsHitScenerySparksAndZombiesAndResetAfterATeleport()
    {
        play();
        FactoryController factory = FactoryController.instance;
        // The impact particle comes from its pool: put a known one there first.
        GameObject spark = factory.create(ObjectType.PARTICLE_SHOOT_LAND, Vector3.zero);
        factory.recycle(ObjectType.PARTICLE_SHOOT_LAND, spark);
        GameObject bullet = factory.create(ObjectType.BULLET, new Vector3(3, 5, 0));
        CollisionDetection detection = bullet.GetComponent<CollisionDetection>();
        detection.reset();
        bullet.rigidbody.position = new Vector3(3, -0.5f, 0);
        EngineHost.step();
        Assert.True(spark.active && spark.transform.position == new Vector3(3, 0, 0));
        Assert.False(bullet.active);

        Zombie z = spawn(1, CarDirection.FORWARD);
        Assert.Same(bullet, factory.create(ObjectType.BULLET, new Vector3(0, 1.75f, 20)));
        detection.reset();
        bullet.rigidbody.position = new Vector3(0, 1.75f, 40);
        EngineHost.step();
        Assert.Equal(70, z.health);
        // The sphere cast catches a pass 1.2 from the body's centre line, which the ray would miss.
        factory.create(ObjectType.BULLET, new Vector3(1.2f, 1, 20));
        detection.isSphereCast = true;
        detection.reset();
        bullet.rigidbody.position = new Vector3(1.2f, 1, 40);
        EngineHost.step();
        Assert.Equal(60, z.health);
        // Reused from beyond the zombie: reset keeps the jump back from counting as a pass.
        factory.create(ObjectType.BULLET, new Vector3(0, 1, 20));
        detection.reset();
        EngineHost.step();
        Assert.True(z.health == 60 && bullet.active);
    }

    [Fact]
    public void attackRangeShowsTheDiscScaledToTheRangeAndHides()
    {
        TestGame.load(3);
        AttackRange range = AttackRange.instance;
        Assert.False(range.renderer.enabled);
        range.show(3);
        Assert.True(range.renderer.enabled);
        Assert.Equal(new Vector3(6, 6, 6), range.transform.localScale);
        range.hide();
        Assert.False(range.renderer.enabled);
    }

    /// <summary>A standing zombie 12 ahead of the camera, which a drag of 100 px down aims at (7.5 degrees).</summary>
    static Zombie aimedZombie(int type)
    {
        Zombie z = spawn(type, CarDirection.FORWARD);
        z.transform.position = new Vector3(0, 0, 12);
        return z;
    }

    /// <summary>Finger 0 on the fire button and finger 1 looking, each in its phase, for a frame.</summary>
    static void touches(TouchPhase fire, TouchPhase look, Vector2 lookPos)
    {
        EngineHost.setTouches(new Touch(0, TestGame.centerOf(UIPlaying.instance.uiGetter.btFire.guiTexture), Vector2.zero, fire), new Touch(1, lookPos, Vector2.zero, look));
        EngineHost.step();
    }

    [Fact]
    public void holdingFireShootsAlongTheViewReloadsFromTheAmmoAndAnEmptyGunIsSilent()
    {
        ZombieWave wave = play(new ZombieWaveData(new float[] { 0, 2, 100, 1, 1 }));
        Gun gun = Gun.instance;
        CameraController cam = CameraController.instance;
        Zombie z = aimedZombie(0);
        gun.magazineSize = 1;
        gun.amounts = 5;
        // Finger 1 looks down at the zombie, finger 0 holds fire (locked, so it never turns the view).
        EngineHost.platform = RuntimePlatform.IPhonePlayer;
        touches(TouchPhase.Canceled, TouchPhase.Began, new Vector2(400, 240));
        touches(TouchPhase.Canceled, TouchPhase.Moved, new Vector2(400, 140));
        touches(TouchPhase.Began, TouchPhase.Stationary, new Vector2(400, 140));
        // The first shot empties the magazine, which reloads the last 5 of the ammo.
        until(() => gun.amounts == 0);
        Assert.Equal(5, gun.magazineSize);
        Assert.Equal("RELOAD", AudioController.instance.audioSound.lastOneShot);
        until(() => gun.magazineSize == 4);
        Assert.Equal("GUN_FIRE", AudioController.instance.audioSound.lastOneShot);
        // The shot kicked the view up and shook it.
        Assert.InRange(cam.transform.eulerAngles.x, 5, 7.4f);
        Assert.True(cam.cameraHolder.animation.IsPlaying("camera_shake"));
        until(() => z.hasDie);
        // Three shots of 10.
        Assert.Equal(ZombieDieType.SHOOT, z.dieType);
        Assert.Equal("1/2", UIPlaying.instance.uiGetter.txtWave.text);
        Assert.Equal(3, gun.magazineSize);

        // The last three bullets go into an L3 zombie; then the held button fires no more.
        Zombie big = aimedZombie(2);
        EngineHost.run(90);
        Assert.Equal(0, gun.magazineSize);
        Assert.Equal(big.property_healthList[2] - 30, big.health);
        Assert.Equal("0/0", UIPlaying.instance.uiGetter.txtGunAmmo.text);
        Assert.Equal(1, wave.currentWaveAmounts);
    }

    [Fact]
    public void rocketShowsItsRangeWhileHeldThenItsBlastHurtsOnlyWithinTheDamageRadius()
    {
        play();
        Rocket rocket = Rocket.instance;
        AttackRange range = AttackRange.instance;
        Animation shakes = CameraController.instance.cameraHolder.animation;
        Zombie hit = aimedZombie(0);
        Zombie beside = aimedZombie(0);
        beside.transform.position = new Vector3(2, 0, 12);
        Zombie outside = aimedZombie(0);
        outside.transform.position = new Vector3(-4.5f, 0, 12);
        // Right drag 100 px down aims; the left button holds the rocket button, then lets it go.
        EngineHost.setMousePosition(new Vector3(400, 240, 0));
        EngineHost.setMouseButton(1, true);
        EngineHost.step();
        EngineHost.setMousePosition(new Vector3(400, 140, 0));
        EngineHost.step();
        EngineHost.setMouseButton(1, false);
        EngineHost.setMousePosition(TestGame.centerOf(UIPlaying.instance.uiGetter.btRocket.guiTexture));
        EngineHost.setMouseButton(0, true);
        EngineHost.run(2);
        Assert.True(range.renderer.enabled);
        Assert.Equal(Vector3.one * 2 * rocket.property_attackRange, range.transform.localScale);
        EngineHost.setMouseButton(0, false);
        EngineHost.run(2);
        Assert.False(range.renderer.enabled);
        Assert.True(rocket.isFlying && shakes.IsPlaying("camera_shake_rocket_emit"));
        Assert.Equal(rocket.property_amounts - 1, rocket.amounts);
        until(() => !rocket.isFlying);
        Assert.True(hit.hasDie && beside.hasDie && hit.dieType == ZombieDieType.EXPLOSION);
        Assert.Equal(outside.property_healthList[0], outside.health);
        Assert.True(shakes.IsPlaying("camera_shake_explode"));

        // With no rocket left, the button shows nothing and fires nothing.
        rocket.amounts = 0;
        TestGame.click(UIPlaying.instance.uiGetter.btRocket);
        Assert.False(range.renderer.enabled || rocket.isFlying);
    }

    /// <summary>
    /// The scene's own level, won by touch alone: finger 1 drags the view onto the nearest zombie and
    /// finger 0 holds fire while the view is on it.
    /// </summary>
    [Fact]
    public void theLevelIsWonByTouchInputAlone()
    {
        TestGame.load(3);
        EngineHost.run(140);
        EngineHost.platform = RuntimePlatform.IPhonePlayer;
        CameraController cam = CameraController.instance;
        Vector2 look = new Vector2(400, 240);
        TouchPhase fire = TouchPhase.Canceled, lookPhase = TouchPhase.Began;
        for (int i = 0; i < 3000 && !GameStateController.instance.hasOver; i++)
        {
            bool aimed = false;
            if (zombies.Count > 0)
            {
                Zombie z = zombies.OrderBy(q => q.getPos().magnitude).First();
                Vector3 want = Quaternion.LookRotation(z.getCenter() - cam.transform.position).eulerAngles;
                float yaw = Mathf.DeltaAngle(cam.transform.eulerAngles.y, want.y), pitch = Mathf.DeltaAngle(cam.transform.eulerAngles.x, want.x);
                aimed = Mathf.Abs(yaw) < 1.5f && Mathf.Abs(pitch) < 1.5f;
                // Degrees per inch at 200 dpi back to pixels.
                look += new Vector2(yaw * 200 / cam.rotateSensitivity_X, -pitch * 200 / cam.rotateSensitivity_Y);
            }
            bool held = fire == TouchPhase.Began || fire == TouchPhase.Stationary;
            fire = aimed ? (held ? TouchPhase.Stationary : TouchPhase.Began) : (held ? TouchPhase.Ended : TouchPhase.Canceled);
            touches(fire, lookPhase, look);
            lookPhase = TouchPhase.Moved;
        }
        TestGame.settle(60);
        Assert.True(Car.instance.healFlag > 0);
        Assert.Same(UIGameComplete.instance, UISwitcher.instance.getCurrentUI(true));
    }
}
