/*
 * Checks the state machine, the timers, the screen switcher and the mouse- and touch-driven
 * widgets against a headless engine host. Each test that touches the engine first resets it,
 * through EngineHost.reset or scene(). It then builds objects between beginScene and endScene and
 * drives frames with EngineHost.step or run, setting mouse, touch and platform input between
 * frames. Several flags are static and outlive a single test, such as EngineHost.log,
 * UIWidget.isAllIgnoreInput and UISwitcher.instance, so the order of reset, build and step inside
 * a test matters. Widgets are placed by screen fraction with a pixel inset; the traced numbers
 * imply an 800 by 480 pixel screen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The first commit's core that every scene rests on: the state machine, the timers, the screen
/// switcher with its door and screen animations, and the widgets driven by mouse input.
/// </summary>
public class CoreTests
{
    /// <summary>Writes name+ on enter, name- on exit into the owner's list.</summary>
    class Rec : State<List<string>>
    {
        string n;
        public Rec(string name) { n = name; }
        public override void enter(List<string> owner) { owner.Add(n + "+"); }
        public override void exit(List<string> owner) { owner.Add(n + "-"); }
    }

    /// <summary>
    /// Resets through TestGame.fresh and clears the global input block, which an earlier test or an
    /// unfinished switch could leave set, before opening the scene that the caller fills and then
    /// closes with endScene.
    /// </summary>
    static void scene()
    {
        TestGame.fresh();
        UIWidget.isAllIgnoreInput = false;
        EngineHost.beginScene();
    }

    /// <summary>
    /// The GUITexture is added before T, so when T is GUITexture itself GetComponent returns it and
    /// no second one is added. The position is a screen fraction and the inset is in pixels around
    /// it, so (0.5, 0.5) with a 100 by 40 inset centred on zero sits in the middle of the screen.
    /// </summary>
    static T widget<T>(string name, Transform parent, Vector3 pos, Rect inset) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = pos;
        go.AddComponent<GUITexture>().pixelInset = inset;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    [Fact]
    public void stateMachineEntersExitsGoesBackAndIgnoresReentry()
    {
        EngineHost.reset();
        List<string> log = new List<string>();
        StateMachine<List<string>> fsm = new StateMachine<List<string>>(log);
        Rec a = new Rec("a"), b = new Rec("b");
        fsm.initState(a);
        // update adds the elapsed time: 0.5 s in state a.
        fsm.update(0.5f);
        Assert.Equal(0.5f, fsm.timeInState);
        // A change exits a, enters b, keeps a as the previous state and restarts the timer at 0.
        fsm.changeState(b);
        Assert.Equal(new[] { "a+", "a-", "b+" }, log);
        Assert.True(fsm.isInState(b) && fsm.isPreState(a));
        Assert.Equal(0f, fsm.timeInState);

        // After 0.25 s in b, a change to b itself only warns and a change to null only logs an
        // error. Neither enters nor exits, so the list stays at 3 entries, and neither restarts
        // the 0.25 s.
        fsm.update(0.25f);
        fsm.changeState(b);
        fsm.changeState(null);
        Assert.Equal(3, log.Count);
        Assert.Equal(0.25f, fsm.timeInState);
        Assert.Contains(EngineHost.log, s => s.StartsWith("Warning: new state == current state"));
        Assert.Contains("Error: null state", EngineHost.log);

        // Going back is a full change to the previous state: b exits, a enters, and b becomes the
        // previous state.
        fsm.backToPreState();
        Assert.Equal(new[] { "b-", "a+" }, log.GetRange(3, 2));
        Assert.True(fsm.isInState(a) && fsm.isPreState(b));

        // initState enters without exiting and forgets the previous state, so back has nowhere to go.
        fsm.initState(b);
        // The log is cleared so that the only entry left is the error from backToPreState, which
        // falls back on a null previous state.
        EngineHost.log.Clear();
        fsm.backToPreState();
        // initState added only b+, with no a- before it, and the failed back added nothing.
        Assert.Equal(new[] { "a+", "a-", "b+", "b-", "a+", "b+" }, log);
        Assert.True(fsm.isInState(b) && fsm.isPreState(null));
        Assert.Equal(new[] { "Error: null state" }, EngineHost.log);
    }

    [Fact]
    public void regulatorFiresOncePerPeriodAndDropsTheRest()
    {
        // The period is 0.5 s. Three 0.2 s steps reach 0.6 s, so only the third fires, and the 0.4
        // s that follows it does not fire.
        Regulator r = new Regulator(0.5f);
        Assert.False(r.isReady(0.2f));
        Assert.False(r.isReady(0.2f));
        Assert.True(r.isReady(0.2f));
        Assert.False(r.isReady(0.4f));
        // After reset the count starts from zero: 0.4 s is short of the period, and another 0.1 s
        // reaches it.
        r.reset();
        Assert.False(r.isReady(0.4f));
        Assert.True(r.isReady(0.1f));
    }

    [Fact]
    public void flickSpeedAveragesTheRecentWindow()
    {
        FlickSpeed f = new FlickSpeed(4, 1f);
        // An empty ring reports 0 rather than dividing by zero.
        Assert.Equal(0f, f.getSpeed());
        f.update(10, 0.1f);
        f.update(20, 0.1f);
        // Speed is total distance over total time: (10 + 20) / (0.1 + 0.1) = 150.
        Assert.Equal(150f, f.getSpeed(), 2);
        // Four slots hold three samples: the oldest ones are dropped as the ring wraps.
        f.update(30, 0.1f);
        f.update(40, 0.1f);
        f.update(50, 0.1f);
        // Only the newest three samples count: (30 + 40 + 50) / 0.3 = 400.
        Assert.Equal(400f, f.getSpeed(), 2);
        f.reset();
        // A lone sample with zero time gives 0 instead of an infinite speed.
        f.update(5, 0f);
        Assert.Equal(0f, f.getSpeed());

        FlickSpeed w = new FlickSpeed(32, 0.25f);
        w.update(10, 0.1f);
        w.update(10, 0.1f);
        w.update(40, 0.1f);
        // With a 0.25 s window only the newest samples whose times fit are summed: (40 + 10) / 0.2
        // = 250. Adding the first 0.1 s would pass the window, and all three would give 60 / 0.3 =
        // 200.
        Assert.Equal(250f, w.getSpeed(), 2);
        // A sample longer than the window is still kept alone.
        w.update(5, 2f);
        // The 2 s sample stands alone: 5 / 2 = 2.5.
        Assert.Equal(2.5f, w.getSpeed(), 3);
    }

    [Fact]
    public void switcherChangesScreensOpensDialogsGoesBackClearsAndLoadsScenes()
    {
        scene();
        SceneCommon.addMainCamera(Vector3.zero);
        UISwitcher sw = SceneCommon.addSwitcher();
        SceneCommon.addAudio();
        UIPause a = SceneCommon.addScreen<UIPause>("UIPause", sw.transform);
        UIPause b = SceneCommon.addScreen<UIPause>("CoreScreen", sw.transform);
        // B is entered through the up-down door, which the cast below takes as the switcher's
        // first common show-hide animation.
        b.defaultSwitchType = CommonUISwitchAnimType.UP_DOWN_DOOR;
        UISureDialog d = SceneCommon.addScreen<UISureDialog>("UISureDialog", sw.transform);
        UIStore c = SceneCommon.addScreen<UIStore>("UIStore", sw.transform);
        EngineHost.endScene();
        EngineHost.step();
        UIShowHideAnimCurtain door = (UIShowHideAnimCurtain)sw.commonShowHideAnimList[0];
        // initUI shows A at once, without starting a switch.
        sw.initUI(a);
        Assert.True(a.uiGetter.gameObject.active && !sw.isUIChanging);

        // The door closes over A, then opens on B while B's 1.5 s show clip outlasts it.
        sw.changeUI(b);
        EngineHost.run(15);
        sw.changeUI(c); // ignored mid-switch
        // Mid-switch, all widgets ignore input and the camera curtain is on, while A is still
        // shown under the closing door.
        Assert.True(sw.isUIChanging && UIWidget.isAllIgnoreInput && sw.cameraCurtain.enabled);
        Assert.True(a.uiGetter.gameObject.active && !b.uiGetter.gameObject.active);
        EngineHost.run(20);
        Assert.True(!a.uiGetter.gameObject.active && b.uiGetter.gameObject.active);
        EngineHost.run(35);
        // After 70 frames the door is open and both curtains are off with zero alpha, yet the
        // switch is still running because B's show clip is playing.
        Assert.False(sw.cameraCurtain.enabled || door.curtain.enabled);
        Assert.Equal(0f, door.curtain.color.a);
        Assert.True(sw.isUIChanging && b.uiGetter.GetComponent<UIShowHideAnimtion>().animationHolder.isPlaying);
        EngineHost.run(15);
        // Fifteen frames later the switch ends: input returns, B is enabled and A disabled.
        Assert.False(sw.isUIChanging || UIWidget.isAllIgnoreInput);
        Assert.True(b.enabled && !a.enabled);
        // The ignored change to C left no entry, so the list holds A and B.
        Assert.Equal(2, sw.uiList.Count);

        // A dialog opens over B at once; B stays shown but deaf until the dialog is closed.
        MyButton clicked = null;
        // The dialog opens without a switch, and B's buttons stop taking input while it is shown.
        d.showSureDialog("Sure?", bt => clicked = bt, true);
        Assert.False(sw.isUIChanging);
        Assert.True(b.uiGetter.gameObject.active && b.uiGetter.btResume.isIgnoreInput);
        TestGame.click(d.uiGetter.btOk);
        // The callback receives the button that was clicked.
        Assert.Same(d.uiGetter.btOk, clicked);
        // Closing the dialog by going back gives B its input again and keeps B as the current
        // screen.
        Assert.True(sw.backToLastUI());
        Assert.True(!sw.isUIChanging && !d.uiGetter.gameObject.active && !b.uiGetter.btResume.isIgnoreInput);
        Assert.Same(b, sw.getCurrentUI(true));

        // From a dialog, a change to a screen hides the dialog and then shows the screen.
        d.showSureDialog("Sure?", null, true);
        // Changing to C while the dialog is up ends with only C shown, with no curtain and no
        // input block left once it has settled.
        sw.changeUI(c);
        TestGame.settle();
        Assert.True(c.uiGetter.gameObject.active && c.enabled && !d.uiGetter.gameObject.active);
        Assert.False(sw.isUIChanging || sw.cameraCurtain.enabled || UIWidget.isAllIgnoreInput);
        // Two backs from C are needed before B is current again.
        Assert.True(sw.backToLastUI());
        TestGame.settle();
        Assert.True(sw.backToLastUI());
        TestGame.settle();
        Assert.Same(b, sw.getCurrentUI(true));

        // Back from B: with no hide clip B's hide ends at once, leaving only the door to wait for.
        Assert.True(sw.backToLastUI());
        Assert.Equal(1, sw.uiSwitchOverWaitCount);
        TestGame.settle();
        Assert.True(a.uiGetter.gameObject.active && !b.uiGetter.gameObject.active);
        // Going back from B shows A again and hides B.
        Assert.Same(a, sw.getCurrentUI(false));

        // A screen that clears the stack leaves only itself in the list, so a later back has
        // nowhere to go and returns false.
        c.isClearUIStack = true;
        sw.changeUI(c);
        TestGame.settle();
        Assert.Equal(new UIBase[] { c }, sw.uiList);
        Assert.False(sw.backToLastUI());

        bool built = false;
        EngineHost.registerScene(7, () => { built = true; });
        // The registered builder for scene 7 has not run after 15 frames, while input is blocked,
        // but has run after 35. By then input is free again, scene 7 is the loaded level, and the
        // old switcher is gone.
        sw.loadScene(7);
        EngineHost.run(15);
        Assert.True(!built && UIWidget.isAllIgnoreInput);
        EngineHost.run(20);
        Assert.True(built && !UIWidget.isAllIgnoreInput);
        Assert.Equal(7, Application.loadedLevel);
        Assert.Null(UISwitcher.instance);
    }

    [Fact]
    public void buttonClicksOnlyWhenPressedAndReleasedOverItAndTakingInput()
    {
        scene();
        // A 100 by 40 inset centred on the screen centre, so a mouse at (400, 240) is over it and
        // one at (600, 240) is not.
        MyButton bt = widget<MyButton>("bt", null, new Vector3(0.5f, 0.5f, 0), new Rect(-50, -20, 100, 40));
        EngineHost.endScene();
        List<string> ev = new List<string>();
        bt.registerButtonDownEvent(b => ev.Add("down"));
        bt.registerButtonUpEvent(b => ev.Add("up"));
        bt.registerButtonClickEvent(b => ev.Add("click"));
        // A full click fires down, up and then click, in that order.
        TestGame.click(bt);
        Assert.Equal(new[] { "down", "up", "click" }, ev);

        ev.Clear();
        // Pressed over the button and released off it, at 600 px: up fires without click, and the
        // state goes back to Normal.
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        Assert.Equal(ButtonState.Pressed, bt.state);
        EngineHost.setMousePosition(new Vector3(600, 240, 0));
        EngineHost.setMouseButton(0, false);
        EngineHost.step();
        Assert.Equal(new[] { "down", "up" }, ev);
        Assert.Equal(ButtonState.Normal, bt.state);

        ev.Clear();
        // The mouse is still off the button when pressed, so moving over it and releasing fires
        // nothing.
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        EngineHost.setMousePosition(new Vector3(400, 240, 0));
        EngineHost.setMouseButton(0, false);
        EngineHost.step();
        // Each ignore flag on its own blocks a whole click: the global one, the button's own, and
        // the extra one.
        for (int i = 0; i < 3; i++)
        {
            UIWidget.isAllIgnoreInput = i == 0;
            bt.isIgnoreInput = i == 1;
            bt.isExtraIgnoreInput = i == 2;
            TestGame.click(bt);
        }
        Assert.Empty(ev);
        // After the loop only isExtraIgnoreInput is still set; both flags are cleared so the touch
        // part starts with the button taking input.
        UIWidget.isAllIgnoreInput = bt.isExtraIgnoreInput = false;

        // Touch: only the finger that pressed the button releases it.
        EngineHost.platform = RuntimePlatform.Android;
        Vector2 c = TestGame.centerOf(bt.guiTexture);
        EngineHost.setTouches(new Touch(3, c, Vector2.zero, TouchPhase.Began));
        EngineHost.step();
        // Finger 1 never pressed the button, so its ending fires nothing after finger 3's down.
        EngineHost.setTouches(new Touch(1, c, Vector2.zero, TouchPhase.Ended));
        EngineHost.step();
        Assert.Equal(new[] { "down" }, ev);
        EngineHost.setTouches(new Touch(3, c, Vector2.zero, TouchPhase.Ended));
        EngineHost.step();
        Assert.Equal(new[] { "down", "up", "click" }, ev);
    }

    [Fact]
    public void sliderDragMovesHandleAndFillClampedAndFreesTheHandle()
    {
        scene();
        MySlider s = new GameObject("slider").AddComponent<MySlider>();
        // The slider sits at 0.25 of the width, 200 px, with a 400 px bar starting there and a 30
        // px handle centred on it.
        s.transform.position = new Vector3(0.25f, 0.5f, 0);
        s.imgProgress = widget<MyImage>("bar", s.transform, Vector3.zero, new Rect(0, -10, 400, 20));
        s.btHolder = widget<MyButton>("holder", s.transform, Vector3.zero, new Rect(-15, -15, 30, 30));
        EngineHost.endScene();
        // postInit runs before setProgress.
        s.postInit();
        s.setProgress(0.5f);
        List<string> ev = new List<string>();
        s.onSlideStart = (sl, f) => ev.Add("start " + f);
        s.onSlideEnd = (sl, f) => ev.Add("end " + f);

        Vector3 p = TestGame.centerOf(s.btHolder.guiTexture);
        // Progress 0.5 puts the handle at 200 + 0.5 × 400 = 400 px.
        Assert.Equal(400f, p.x, 2);
        EngineHost.setMousePosition(p);
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        EngineHost.setMousePosition(p + new Vector3(100, 30, 0));
        EngineHost.step();
        // A 100 px move right gives (400 + 100 - 200) / 400 = 0.75; the 30 px vertical move has no
        // effect.
        Assert.Equal(0.75f, s.currentProgress, 3);
        // While dragged, the handle ignores its own input.
        Assert.True(s.btHolder.isIgnoreInput);
        EngineHost.setMousePosition(p + new Vector3(900, 0, 0));
        EngineHost.step();
        EngineHost.setMouseButton(0, false);
        EngineHost.step();
        // The start event reports the progress at the press, 0.5, and the end event reports the
        // clamped 1 after the move 900 px right.
        Assert.Equal(new[] { "start 0.5", "end 1" }, ev);
        // The fill width is progress × 400 = 400 px.
        Assert.Equal(400f, s.imgProgress.guiTexture.pixelInset.width, 2);
        // At progress 1 the handle sits at the bar's end, 600 px, which is 0.75 of the screen.
        Assert.Equal(0.75f, s.btHolder.transform.position.x, 3);
        Assert.True(!s.btHolder.isIgnoreInput && !s.btHolder.isPressed && !s.isSliding);

        // The freed handle takes the next drag, which clamps at the left end.
        p = TestGame.centerOf(s.btHolder.guiTexture);
        EngineHost.setMousePosition(p);
        EngineHost.setMouseButton(0, true);
        EngineHost.step();
        EngineHost.setMousePosition(p - new Vector3(700, 0, 0));
        EngineHost.step();
        // 600 - 700 = -100 px lies left of the bar, so progress clamps at 0 and the fill width is
        // 0.
        Assert.Equal(0f, s.currentProgress);
        Assert.Equal(0f, s.imgProgress.guiTexture.pixelInset.width);
        EngineHost.setMouseButton(0, false);
        EngineHost.step();
    }

    [Fact]
    public void hideOutSideHidesOffScreenTexturesAndShowsThemBack()
    {
        scene();
        UIHideOutSide self = widget<UIHideOutSide>("self", null, new Vector3(0.5f, 0.5f, 0), new Rect(0, 0, 80, 48));
        // A zero x and y scale limits the texture to its pixel inset alone.
        self.transform.localScale = new Vector3(0, 0, 1);
        // The group watches a child's texture instead of one on its own object.
        UIHideOutSide group = new GameObject("group").AddComponent<UIHideOutSide>();
        group.mainChildTexture = widget<GUITexture>("tex", group.transform, Vector3.zero, new Rect(0, 0, 80, 48));
        group.mainChildTexture.transform.localScale = new Vector3(0, 0, 1);
        group.transform.position = new Vector3(0.5f, 0.5f, 0);
        EngineHost.endScene();
        EngineHost.step();
        Assert.True(self.guiTexture.enabled && group.mainChildTexture.gameObject.active);

        // The inset is 0.1 of the screen wide and tall: left of -0.1 or past 1 is off screen.
        float[] xs = { 1.05f, 0.95f, -0.05f, -0.15f, 0.5f };
        bool[] shown = { false, true, true, false, true };
        for (int i = 0; i < xs.Length; i++)
        {
            // self moves along x and the group along y; 80 / 800 and 48 / 480 are both 0.1, so the
            // same fractions apply to both. At 1.05 the left edge is past 1, and at -0.15 the
            // right edge is at -0.05, so both are hidden; 0.95 and -0.05 still overlap the screen.
            self.transform.position = new Vector3(xs[i], 0.5f, 0);
            group.transform.position = new Vector3(0.5f, xs[i], 0);
            EngineHost.step();
            Assert.Equal(shown[i], self.guiTexture.enabled);
            Assert.Equal(shown[i], group.mainChildTexture.gameObject.active);
            // Only the watched child is toggled; the group's own object stays active, and self
            // toggles its texture, not its object.
            Assert.True(group.gameObject.active);
        }
    }

    [Fact]
    public void groupStartsAndStopsItsTextsColourAnimation()
    {
        scene();
        UIGroup group = new GameObject("group").AddComponent<UIGroup>();
        GameObject label = new GameObject("label");
        label.transform.parent = group.transform;
        label.AddComponent<GUIText>();
        MyText text = label.AddComponent<MyText>();
        EngineHost.endScene();
        // Kept to check that the font's material is left unchanged.
        Material fontMat = text.guiText.font.material;
        Color red = new Color(1, 0, 0, 1), blue = new Color(0, 0, 1, 1);
        text.color = red;
        EngineHost.step();
        // Before any animation the text colour does not reach the material, which stays white.
        Assert.Equal(Color.white, text.guiText.material.color);

        group.onStartAnim();
        EngineHost.step();
        // While the group animates, the text colour reaches the text's material and the font's
        // material stays white.
        Assert.Equal(red, text.guiText.material.color);
        Assert.Equal(Color.white, fontMat.color);
        group.onEndAnim();
        text.color = blue;
        EngineHost.step();
        // After onEndAnim, colour changes no longer reach the material, which keeps red.
        Assert.Equal(red, text.guiText.material.color);
    }
}
