using UnityEngine;

/// <summary>
/// The gunner HUD: the car's health, the blood flash of a damage shake and the wave progress.
/// </summary>
public class UIPlaying : UIBase
{
    public UIPlayingGetter uiGetter;
    public static UIPlaying instance;

    /// <summary>
    /// Full widths in pixels of the health and wave bars, as the layout has them.
    /// </summary>
    float healthWidth;
    float waveWidth;

    public void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    public void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    protected override void onInternalUIInit()
    {
        base.onInternalUIInit();
        healthWidth = uiGetter.imgHealth.pixelInset.width;
        waveWidth = uiGetter.imgWaveKilled.pixelInset.width;
        // The stick is part of the HUD; the camera walks with it.
        MonoInstance<CameraController>.instance.joyStick = uiGetter.joyStick;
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
            uiGetter = ui.GetComponent<UIPlayingGetter>();
        }
    }

    public void updateHealth(float current, float max)
    {
        setWidth(uiGetter.imgHealth, healthWidth * current / max);
    }

    /// <summary>
    /// Replays the blood texture's clip from its start.
    /// </summary>
    public void flashScreenBlood()
    {
        uiGetter.imgBlood.animation.Play();
    }

    /// <summary>
    /// The killed bar fills over the created bar, each as a part of the wave's total; the text
    /// reads killed/total.
    /// </summary>
    public void refreshWaveProgress(int total, int remaining, int created)
    {
        float unitWidth = total > 0 ? waveWidth / total : 0;
        setWidth(uiGetter.imgWaveCreated, unitWidth * created);
        setWidth(uiGetter.imgWaveKilled, unitWidth * (total - remaining));
        uiGetter.txtWave.text = (total - remaining) + "/" + total;
    }

    static void setWidth(GUITexture tex, float width)
    {
        tex.pixelInset = new Rect(tex.pixelInset.x, tex.pixelInset.y, width, tex.pixelInset.height);
    }
}
