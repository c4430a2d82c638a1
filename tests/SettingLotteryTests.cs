/*
 * Tests the settings screen and the lottery wheel in a scene built by hand, holding a camera, the
 * switcher, audio and the two screens. Each test opens one screen over the other, so that Exit or
 * Back has a screen to return to. Sliders and the wheel are worked with mouse drags stepped frame
 * by frame, and saved values are checked again after the PlayerPrefs are reloaded from the file.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The settings screen and the lottery wheel, each in a small scene that holds both screens (the
/// other one is the screen below).
/// </summary>
public class SettingLotteryTests
{
    /// <summary>
    /// The lower screen is made current first so that leaving the upper one returns to it; each
    /// switch gets frames to finish.
    /// </summary>
    static void open(UIBase below, UIBase ui)
    {
        UISwitcher.instance.initUI(below);
        TestGame.settle(5);
        UISwitcher.instance.changeUI(ui);
        TestGame.settle(5);
    }

    static void scene()
    {
        // Starts from a fresh engine and save file, then builds the scene between begin and end
        // and runs one frame.
        TestGame.fresh();
        EngineHost.beginScene();
        SceneCommon.addMainCamera(Vector3.zero);
        SceneCommon.addSwitcher();
        SceneCommon.addAudio();
        SceneCommon.addScreen<UISetting>("UISetting", null);
        SceneCommon.addScreen<UILottery>("UILottery", null);
        EngineHost.endScene();
        EngineHost.step();
    }

    /// <summary>
    /// Press, move by dx and release each get their own frame, so the slider sees a hold, a move
    /// and a release.
    /// </summary>
    static void drag(MyButton holder, float dx)
    {
        Vector3 p = TestGame.centerOf(holder.guiTexture);
        EngineHost.setMousePosition(p);
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        EngineHost.setMousePosition(p + new Vector3(dx, 0, 0));
        EngineHost.step();
        EngineHost.setMouseButton(0, false);
        EngineHost.step();
    }

    [Fact]
    public void settingsChangeWhatTheyNameAndAreSaved()
    {
        scene();
        // Both are disabled so that they run no updates of their own, while the settings can still
        // write to them.
        CameraController cam = new GameObject("GunnerCamera").AddComponent<CameraController>();
        cam.enabled = false;
        H_Car car = new GameObject("Car").AddComponent<H_Car>();
        car.enabled = false;
        UISetting ui = UISetting.instance;
        open(UILottery.instance, ui);
        UISettingGetter g = ui.uiGetter;
        // Outside highway mode the highway control block stays hidden.
        Assert.False(g.ojHighwayCtrl.active);
        TestGame.click(g.btExit);
        TestGame.settle(5);
        Assert.Same(UILottery.instance, UISwitcher.instance.getCurrentUI(true));

        ui.showState = UISetting.ShowState.HIGHWAY_SETTING;
        UISwitcher.instance.changeUI(ui);
        TestGame.settle(5);
        Assert.True(g.ojHighwayCtrl.active);
        GameData.money = 5;
        // Reset is expected to bring the money back to 1000.
        TestGame.click(g.btResetData);
        Assert.Equal(1000, GameData.money);
        TestGame.click(g.btSound);
        TestGame.click(g.btMusic);
        // Choosing button steering shows texture 1; after gravity is chosen next it is back to
        // texture 0.
        TestGame.click(g.btCtrlButton);
        Assert.Same(g.texBtCtrlList[1], g.btCtrlButton.guiTexture.texture);
        Assert.False(GameData.isGravityCtrl);
        TestGame.click(g.btCtrlGravity);
        // The drags are expected to give a sound volume of 0.5, a music volume of 0.2 and a
        // sensitivity of 0.7, which the camera shows as 72.
        drag(g.sliderSound.btHolder, -150);
        drag(g.sliderMusic.btHolder, -240);
        drag(g.silderSensitivity.btHolder, 60);
        AudioController a = AudioController.instance;
        Assert.True(a.audioSound.mute && a.audioMusic.mute);
        Assert.Same(g.texSelectedList[0], g.btSound.guiTexture.texture);
        Assert.Same(g.texGravityCtrlList[1], g.btCtrlGravity.guiTexture.texture);
        Assert.Same(g.texBtCtrlList[0], g.btCtrlButton.guiTexture.texture);
        Assert.Equal(0.5f, a.audioSound.volume, 3);
        Assert.Equal(0.2f, a.audioMusic.volume, 3);
        Assert.Equal(72f, cam.rotateSensitivity_X, 2);
        TestGame.click(g.btExit);
        TestGame.settle(5);
        Assert.Same(UILottery.instance, UISwitcher.instance.getCurrentUI(true));
        // The car reads the saved steering choice only when refreshed.
        car.refreshCtrl();
        Assert.True(car.isGravityCtrl);

        // The file is read again, so these values must have been saved and are not just held in
        // memory.
        EngineHost.reloadPlayerPrefs();
        GameData.loadAllData();
        Assert.False(GameData.isSoundOn || GameData.isMusicOn);
        Assert.True(GameData.isGravityCtrl);
        Assert.Equal(0.5f, GameData.soundVolume, 3);
        Assert.Equal(0.2f, GameData.musicVolume, 3);
        Assert.Equal(0.7f, GameData.sensitivity, 3);
    }

    /// <summary>A press low on the wheel, five moves of dx pixels and a release; the state and the spark on the last held frame.</summary>
    static (RotateTable.State, bool) flick(RotateTable table, float dx)
    {
        Vector3 p = new Vector3(400, 40, 0);
        EngineHost.setMousePosition(p);
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        (RotateTable.State, bool) held = (table.state, false);
        for (int i = 1; i <= 5; i++)
        {
            EngineHost.setMousePosition(p + new Vector3(dx * i, 0, 0));
            // The button is held for moves 1 to 4 and let go on the fifth, so move 4 is the last
            // held frame.
            EngineHost.setMouseButton(0, i < 5);
            EngineHost.step();
            if (i == 4)
            {
                held = (table.state, table.particleSpark.isPlaying);
            }
        }
        return held;
    }

    [Fact]
    public void lotterySpinStopsOnANotchAndPaysIt()
    {
        scene();
        UILottery ui = UILottery.instance;
        open(UISetting.instance, ui);
        RotateTable table = ui.uiGetter.rotateTable;
        AudioSource sound = AudioController.instance.audioRotateTable;
        float angle = table.tableHolder.localEulerAngles.y;
        // With no free spin a flick neither holds the wheel nor turns it.
        Assert.Equal((RotateTable.State.STOP, false), flick(table, 60));
        Assert.Equal(angle, table.tableHolder.localEulerAngles.y);
        TestGame.click(ui.uiGetter.btBack);
        TestGame.settle(5);
        Assert.Same(UISetting.instance, UISwitcher.instance.getCurrentUI(true));

        // One free spin is granted, so the count is 1.
        ui.freeRotate();
        UISwitcher.instance.changeUI(ui);
        TestGame.settle(5);
        // A drag of 5 pixels a frame holds the wheel but is too slow to spin it, so the spin is
        // kept.
        Assert.Equal((RotateTable.State.HAND_HOLDING, false), flick(table, 5));
        Assert.Equal(RotateTable.State.STOP, table.state);
        Assert.Equal(1, ui.rotateCount);

        int[] before = { GameData.money, GameData.healthBags, GameData.handGrenades, GameData.landmines };
        // A 60-pixel flick starts the spin with the spark playing.
        Assert.Equal((RotateTable.State.HAND_HOLDING, true), flick(table, 60));
        Assert.Equal(RotateTable.State.ROTATING, table.state);
        angle = table.tableHolder.localEulerAngles.y;
        EngineHost.step();
        // One frame turns the wheel by no more than 30 degrees either way.
        Assert.InRange(Mathf.DeltaAngle(angle, table.tableHolder.localEulerAngles.y), -30f, 30f);
        EngineHost.run(10);
        Assert.True(table.particleSpark.isPlaying && sound.isPlaying);
        Assert.NotEqual(1f, sound.pitch);
        // Steps until the wheel stops, capped at 300 frames.
        for (int i = 0; i < 300 && table.state == RotateTable.State.ROTATING; i++)
        {
            EngineHost.step();
        }
        angle = table.tableHolder.localEulerAngles.y;
        Assert.Equal(0f, Mathf.DeltaAngle(angle, table.destinationAngle), 2);
        // The row comes from the stop angle: for example 45 / 9 = 5 gives row 5, and 90 / 9 = 10
        // gives 10 % 8 = 2.
        int row = Mathf.RoundToInt(table.destinationAngle / 9) % 8;
        int[] after = { GameData.money, GameData.healthBags, GameData.handGrenades, GameData.landmines };
        for (int i = 0; i < 4; i++)
        {
            // Each of money, health bags, grenades and landmines grows by that row's prize.
            Assert.Equal(before[i] + UILottery.prizeTable[row, i], after[i]);
        }
        Assert.False(table.particleSpark.isPlaying || sound.isPlaying);
        // The spin is used up, and the spark and the sound have stopped.
        Assert.Equal(0, ui.rotateCount);

        // With no spin left the wheel ignores a flick and keeps its angle.
        Assert.Equal((RotateTable.State.STOP, false), flick(table, 60));
        Assert.Equal(RotateTable.State.STOP, table.state);
        Assert.Equal(angle, table.tableHolder.localEulerAngles.y);
    }
}
