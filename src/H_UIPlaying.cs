using UnityEngine;

/// <summary>
/// Highway HUD; its buttons are handled by H_GameStateController's state machine.
/// </summary>
public class H_UIPlaying : UIBase
{
    public H_UIPlayingGetter uiGetter;
    /// <summary>
    /// Width of the full collect bar, read from the layout once it is built.
    /// </summary>
    float progressWidth;

    public static H_UIPlaying instance;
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
            uiGetter = ui.GetComponent<H_UIPlayingGetter>();
        }
    }

    protected override void onInternalUIInit()
    {
        base.onInternalUIInit();
        progressWidth = uiGetter.texProgress.pixelInset.width;
        uiGetter.texProgressFlash.enabled = false;
    }

    public void refreshHealthBagNum(int count)
    {
        uiGetter.txtHealthBagNum.text = count.ToString();
    }

    /// <summary>
    /// Shows the collect bar filled to rate (0 to 1).
    /// </summary>
    public void refreshProgress(float rate)
    {
        Rect r = uiGetter.texProgress.pixelInset;
        uiGetter.texProgress.pixelInset = new Rect(r.x, r.y, progressWidth * Mathf.Clamp01(rate), r.height);
    }

    public void flashProgress()
    {
        uiGetter.texProgressFlash.enabled = true;
    }

    public void stopFlashProgress()
    {
        uiGetter.texProgressFlash.enabled = false;
    }
}
