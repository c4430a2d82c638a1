/*
 * Drives screen changes as a stack of UIBase entries, with a parallel list recording the
 * transition type each entry was opened with. changeUI pushes a screen and either hides the
 * current one behind a shared transition or, for dialogs, shows the new one on top. backToLastUI
 * pops the top entry and replays its stored transition. Each switch blocks all widget input and
 * counts down uiSwitchOverWaitCount as the shared animation and the screens report completion
 * through onHideOver and onShowOver. Update waits one frame between hiding and showing, and no new
 * switch starts while isUIChanging is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISwitcher : MonoInstance<UISwitcher>
{
    /// <summary>
    /// 所有唯一存在的ui mainmenu level setting shop uiload
    /// </summary>
    public List<UIBase> uiList;

    public bool isUIChanging;
    public List<UIBase> stableUIList;//特定情况下保持激活的界面  比如一般情况下head ui始终保持激活，弹出dialog界面时需要拦截输入

    public UIBase uiFrom;
    public UIBase uiTo;
    public SwitchState state;
    /// <summary>
    /// Frames spent in the switching state; onHideOver resets it, and Update shows the new screen
    /// once it reaches 1.
    /// </summary>
    private int countSwithFrame;

    public enum SwitchState
    {
        NULL = -1,
        hiding = 0,
        switching = 1,
        showing = 2
    }

    public UIShowHideAnimBase[] commonShowHideAnimList;//动画播放数组，索引由CommonUISwitchAnimType中非0值依次排列
    public Camera cameraCurtain;
    public CommonUISwitchAnimType currentCommonSwitchAnimType;
    public int uiSwitchOverWaitCount;//切换动画是否完成的计数器,2表示切换动画(hide or show)以及当前的界面切换的动画(hide or show)均需要完成，1表示切换动画完成，当前ui动画不需要执行  无动画则不需要计数，直接执行后续动作
    public List<CommonUISwitchAnimType> commonSwitchAnimTypeList;//记录每个ui切换时的切换动画类型
    /// <summary>
    /// Routes every shared animation's completion to this switcher, so the curtain's end counts
    /// toward the same wait counter as the screens.
    /// </summary>
    void Awake()
    {
        base.Awake();
        if (commonShowHideAnimList!=null)
        {
            foreach (var item in commonShowHideAnimList)
            {
                if (item!=null)
                {
                    item.onShowAnimOver = new UIShowHideAnimBase.ShowHideAnimEvent(onCommonAnimShowOver);
                    item.onHideAnimOver = new UIShowHideAnimBase.ShowHideAnimEvent(onCommonAnimHideOver);
                }
            }
        }
    }

    void Update()
    {
        if (state == SwitchState.switching)
        {
            if (GameController.isLog)
            {
                Debug.Log("ui switch");
            }
            // The first switching frame only increments the counter, so the new screen is shown on
            // the following Update, one frame after the old one is hidden.
            if (countSwithFrame >= 1)
            {
                state = SwitchState.showing;
                // The wait count for the show phase is set before uiTo.show, so a show that
                // completes immediately still decrements the right count.
                startShowCommonSwitchAnim();
                uiTo.show();
            }
            else
            {
                countSwithFrame++;
            }
        }
    }

    /// <summary>
    /// 当不在特定的显示状态下逻辑执行需要始终保持激活的ui对输入的拦截状态
    /// </summary>
    public void extraIgnoreStableUIInput()
    {
        // A null stableUIList makes this and the three similar methods below do nothing.
        if (stableUIList == null)
        { return; }
        foreach (var ui in stableUIList)
        {
            ui.extraIgnoreInput();
        }
    }

    public void extraAcceptStableUIInput()
    {
        if (stableUIList == null)
        { return; }
        foreach (var ui in stableUIList)
        {
            ui.extraAcceptInput();
        }
    }

    /// <summary>
    /// 始终保持激活的ui拦截输入，一般为dialog类的ui弹出时调用
    /// </summary>
    private void ignoreStableUIInput()
    {
        if (stableUIList == null)
        { return; }
        foreach (var ui in stableUIList)
        {
            ui.ignoreInput();
        }
    }

    /// <summary>
    /// 一般为dialog类的ui隐藏时调用
    /// </summary>
    private void acceptStableUIInput()
    {
        if (stableUIList == null)
        { return; }
        foreach (var ui in stableUIList)
        {
            ui.acceptInput();
        }
    }

    /// <summary>
    /// bool containDialog 返回的ui是否包含dialog
    /// </summary>
    public UIBase getCurrentUI(bool containDialog)
    {
        if (containDialog)
        {
            return getTopUI();
        }  //包含dialog栈顶元素

        // Walks down from the top, so a main menu under two dialogs is returned; an empty or
        // all-dialog stack gives null.
        for (int i = uiList.Count - 1; i >= 0; i--) //不包含dialog栈顶第一个非dialog ui
        {
            if (!uiList[i].isDialog)
            { return uiList[i]; }
        }
        return null;
    }

    /// <summary>
    /// 当前UIManager类中不包含UIList数组元素，需要手动初始化
    /// 初始化时应确认所有的ui对象已经静止，否则会导致updateAllUIState阻断输入
    /// </summary>
    public void initUIWithStack(UIBase[] initUIList)
    {
        if (initUIList == null)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("initUIList is null");
            }
            return;
        }

        //执行初始化
        for (int i = 0; i < initUIList.Length - 1; i++)
        {
            addUI(initUIList[i]);
            commonSwitchAnimTypeList.Add(initUIList[i].defaultSwitchType);
        }

        // Only the last entry is shown, and it gets the transition.
        initUI(initUIList[initUIList.Length - 1]);
    }

    /// <summary>
    /// 当前UIManager类中不包含UIList数组元素，需要手动初始化
    /// 初始化时应确认所有的ui对象已经静止，否则会导致updateAllUIState阻断输入
    /// </summary>
    public void initUIWithStack(UIBase[] initUIList, CommonUISwitchAnimType commonSwitchAnim)
    {
        if (initUIList == null)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("initUIList is null");
            }
            return;
        }

        //执行初始化
        for (int i = 0; i < initUIList.Length - 1; i++)
        {
            addUI(initUIList[i]);
            commonSwitchAnimTypeList.Add(initUIList[i].defaultSwitchType);
        }

        initUI(initUIList[initUIList.Length - 1], commonSwitchAnim);
        commonSwitchAnimTypeList[commonSwitchAnimTypeList.Count - 1] = initUIList[initUIList.Length - 1].defaultSwitchType;//重新修正最后一个ui切换动画类型，使其符合ui对象本身的设计
    }

    /// <summary>
    /// 初始化中间没有过渡动画，用来转到切换动画
    /// </summary>
    public void initUI(UIBase ui)
    {
        if (ui == null)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("ui change to is null");
            }
            return;
        }
        initUIImp(ui, ui.defaultSwitchType);
    }

    public void initUI(UIBase ui, CommonUISwitchAnimType commonSwitchAnim)
    {
        initUIImp(ui, commonSwitchAnim);
    }

    /// <summary>
    /// Shows a screen with no hide phase: the show half of the transition starts, the screen is
    /// pushed, and onShowOver ends the switch once the count reaches zero. uiFrom and state are
    /// left untouched.
    /// </summary>
    private void initUIImp(UIBase ui, CommonUISwitchAnimType commonSwitchAnim)
    {
        if (ui == null)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("ui change to is null");
            }
            return;
        }
        currentCommonSwitchAnimType = commonSwitchAnim;
        startShowCommonSwitchAnim();

        UIWidget.isAllIgnoreInput = true;
        isUIChanging = true;
        uiTo = ui;
        addUI(uiTo);
        commonSwitchAnimTypeList.Add(commonSwitchAnim);
        uiTo.show();
    }

    public void onHideOver(UIBase ui)
    {
        if (ui != uiFrom)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("hide over ui wrong");
            }
            return;
        }
        // With a transition, both the curtain and the old screen report here, so a count of 2
        // needs both before the switch moves on.
        uiSwitchOverWaitCount--;
        if (uiSwitchOverWaitCount <= 0)
        {
            countSwithFrame = 0;
            uiFrom.hideImp(); //注：！！状态平行时同一帧包含连续动作可能会出现问题
            // A dialog closed by backToLastUI leaves the screen below it already shown, so the
            // switch ends here with no show phase; after changeUI's hide the new screen is shown.
            bool isDialogBack = uiFrom.isDialog && state != SwitchState.hiding;
            state = SwitchState.switching;
            if (isDialogBack)
            {
                state = SwitchState.NULL;
                isUIChanging = false;
                UIWidget.isAllIgnoreInput = false;
                uiTo.enableUpdate();
            }
        }
    }

    public void onShowOver(UIBase ui)
    {
        // Reports that arrive while no switch is running are dropped.
        if (!isUIChanging)
            return;
        if (ui != uiTo)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("show over ui wrong");
            }
            return;
        }
        uiSwitchOverWaitCount--;
        if (uiSwitchOverWaitCount <= 0)
        {
            // The switch ends here: state clears, global input is released and the new screen
            // resumes updating.
            state = SwitchState.NULL;
            isUIChanging = false;
            UIWidget.isAllIgnoreInput = false;
            uiTo.enableUpdate();
        }
    }

    public void changeUI(UIBase ui, CommonUISwitchAnimType commonSwitchAnim)
    {
        changeUIImp(ui, commonSwitchAnim);
    }

    public void changeUI(UIBase ui)
    {
        // ui.defaultSwitchType is read before any null check, so ui must not be null here.
        changeUIImp(ui, ui.defaultSwitchType);
    }

    private void changeUIImp(UIBase ui, CommonUISwitchAnimType commonSwitchAnim)
    {
        if (isUIChanging)
            return;

        if (ui == null)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("ui change to is null");
            }
            return;
        }
        state = SwitchState.NULL;

        uiFrom = getTopUI();
        // A top screen marked not to stay on the stack is popped and hidden at once with no
        // animation, so the switch starts from the screen beneath it; the stack needs at least one
        // entry.
        if (!uiFrom.isAddToUIStack)
        {
            popUI();
            commonSwitchAnimTypeList.RemoveAt(commonSwitchAnimTypeList.Count - 1);
            uiFrom.hideImp(); //采用后退的另一种实现方式，去除了不能继承的newHide
            uiFrom = getTopUI();
        }
        uiTo = ui;

        //checks
        if (uiFrom == uiTo)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("ui change to is current ui");
            }
            return;
        }

        currentCommonSwitchAnimType = commonSwitchAnim;
        // A screen flagged to clear the stack becomes the only entry, so canBackTo is false from
        // it until more screens are pushed.
        if (uiTo.isClearUIStack)
        {
            clearUIList();
            commonSwitchAnimTypeList.Clear();
        }
        addUI(uiTo);
        commonSwitchAnimTypeList.Add(commonSwitchAnim);

        UIWidget.isAllIgnoreInput = true;
        isUIChanging = true;
        // A dialog skips the hide phase: the screen below stays shown, with its own input and the
        // stable UIs' input blocked, and only the dialog's show is awaited.
        if (uiTo.isDialog)
        {
            uiSwitchOverWaitCount = 1;
            uiFrom.ignoreInput();
            ignoreStableUIInput();
            state = SwitchState.showing;
            uiTo.show();
        }
        else
        {
            // The hiding state lets onHideOver tell this forward switch apart from a dialog being
            // closed.
            state = SwitchState.hiding;
            startHideCommonSwitchAnim();
            uiFrom.hide();
        }
        // The old screen stops updating in both paths.
        uiFrom.disableUpdate();
    }

    /// <summary>
    /// 以播放动画方式回退
    /// </summary>
    public bool backToLastUI()
    {
        if (isUIChanging)
            return false;
        if (canBackTo())
        {
            // Reuses the transition that opened the top screen, read before that entry is popped.
            currentCommonSwitchAnimType = commonSwitchAnimTypeList[commonSwitchAnimTypeList.Count - 1];
            uiFrom = getTopUI();
            popUI();
            commonSwitchAnimTypeList.RemoveAt(commonSwitchAnimTypeList.Count - 1);
            uiTo = getTopUI();
            UIWidget.isAllIgnoreInput = true;
            isUIChanging = true;
            // Closing a dialog unblocks the screen below, and the stable UIs too unless that
            // screen is itself a dialog; nothing beneath is hidden or shown again.
            if (uiFrom.isDialog)
            {
                uiSwitchOverWaitCount = 1;
                uiTo.acceptInput();
                if (!uiTo.isDialog)
                {
                    acceptStableUIInput();
                }
                uiFrom.hide();
            }
            else
            {
                // state is left as it was, normally NULL after the last switch, so onHideOver goes
                // on to show uiTo.
                startHideCommonSwitchAnim();
                uiFrom.hide();
            }
            uiFrom.disableUpdate();
            return true;
        }
        else
        {
            if (GameController.isLogWarning)
            {
                Debug.LogWarning("can't back to last ui");
            }
            return false;
        }
    }

    public bool canBackTo()
    {
        // The bottom entry is never popped by going back.
        return uiList.Count >= 2;
    }

    private UIBase getTopUI()
    {
        if (uiList.Count > 0)
        {
            return uiList[uiList.Count - 1];
        }
        return null;
    }

    private void addUI(UIBase ui)
    {
        uiList.Add(ui);
    }

    private UIBase popUI()
    {
        UIBase ui = null;
        if (uiList.Count > 0)
        {
            ui = uiList[uiList.Count - 1];
            uiList.RemoveAt(uiList.Count - 1);
        }
        return ui;
    }

    private void clearUIList()
    {
        uiList.Clear();
    }

    //---begin show hide animation

    private void startShowCommonSwitchAnim()
    {
        if (currentCommonSwitchAnimType != CommonUISwitchAnimType.NULL)
        {
            uiSwitchOverWaitCount = 2;
            // The enum value minus one indexes commonShowHideAnimList, so a type with value 1 uses
            // element 0.
            commonShowHideAnimList[((int)currentCommonSwitchAnimType - 1)].startShow();
            // The curtain camera stays on from here until the shared show animation ends.
            cameraCurtain.enabled = true;
            if (currentCommonSwitchAnimType == CommonUISwitchAnimType.UP_DOWN_DOOR)
            {
                AudioController.instance.play(AudioType.IRON_GATE);
            }
        }
        else
        {
            // Without a shared animation only the screen's own completion is awaited.
            uiSwitchOverWaitCount = 1;
        }
    }

    private void startHideCommonSwitchAnim()
    {
        if (currentCommonSwitchAnimType != CommonUISwitchAnimType.NULL)
        {
            uiSwitchOverWaitCount = 2;
            commonShowHideAnimList[((int)currentCommonSwitchAnimType - 1)].startHide();
            cameraCurtain.enabled = true;
            if (currentCommonSwitchAnimType == CommonUISwitchAnimType.UP_DOWN_DOOR)
            {
                AudioController.instance.play(AudioType.IRON_GATE);
            }
        }
        else
        {
            uiSwitchOverWaitCount = 1;
        }
    }

    private void onCommonAnimShowOver(UIShowHideAnimBase showHideAnim)
    {
        cameraCurtain.enabled = false;
        onShowOver(uiTo);
    }

    private void onCommonAnimHideOver(UIShowHideAnimBase showHideAnim)
    {
        // During a scene load the hide animation ends in the level load instead of a screen
        // switch, with input released first.
        if (willLoadScene)
        {
            UIWidget.isAllIgnoreInput = false;
            Application.LoadLevel(loadSceneIndex);
        }
        else
        {
            onHideOver(uiFrom);
        }
    }

    //---end show hide animation

    //---begin load scene
    private bool willLoadScene;
    private int loadSceneIndex;

    /// <summary>
    /// Always uses the up-down door and starts only its hide half; the stack and isUIChanging are
    /// not touched.
    /// </summary>
    public void loadScene(int sceneIndex)
    {
        loadSceneIndex = sceneIndex;
        UIWidget.isAllIgnoreInput = true;
        willLoadScene = true;
        currentCommonSwitchAnimType = CommonUISwitchAnimType.UP_DOWN_DOOR;
        startHideCommonSwitchAnim();
    }
    //---end load scene
}
