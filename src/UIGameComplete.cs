using UnityEngine;

/// <summary>
/// Result screen of a won career run: once it is in, the result clip counts the run's coins up with
/// all input off, until it ends or H_GameStateOver skips it.
/// </summary>
public class UIGameComplete : UIBase
{
    public UIGameCompleteGetter uiGetter;
    public static UIGameComplete instance;
    public string strResultAnim = "ui_result";

    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    protected void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    protected override void internalCreateUI()
    {
        GameObject ui = creator.createUI(transform, prefabName);
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UIGameCompleteGetter>();
        }
    }

    public override void enableUpdate()
    {
        base.enableUpdate();
        // Called when the switch into this screen ends (and again when a dialog over it closes); the
        // clip starts only on the highway (the gunner has no H_GameStateController) and while the
        // result is still pending.
        if (H_GameStateController.instance != null && !H_GameStateController.instance.hasResultAnimOver && !uiGetter.animResult.isPlaying)
        {
            uiGetter.txtMoney.text = "0";
            uiGetter.txtUnlockHint.text = "";
            uiGetter.animResult.Play(strResultAnim);
            UIWidget.isAllIgnoreInput = true;
        }
    }

    void Update()
    {
        if (H_GameStateController.instance == null || H_GameStateController.instance.hasResultAnimOver)
            return;
        AnimationState state = uiGetter.animResult[strResultAnim];
        if (uiGetter.animResult.isPlaying)
        {
            uiGetter.txtMoney.text = ((int)(H_GameStateController.instance.moneyAdd * state.time / state.length)).ToString();
        }
        else
        {
            // The clip ended by itself: same result as a skip, without the prompts.
            forceShowResult();
            H_GameStateController.instance.hasResultAnimOver = true;
            UIWidget.isAllIgnoreInput = false;
            showUnlockHint(GameController.endGameUnlockHint);
        }
    }

    public void forceShowResult()
    {
        uiGetter.animResult.Stop();
        uiGetter.txtMoney.text = H_GameStateController.instance.moneyAdd.ToString();
    }

    public void showUnlockHint(string hint)
    {
        uiGetter.txtUnlockHint.text = hint;
    }
}
