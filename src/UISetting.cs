using UnityEngine;

/// <summary>
/// Settings screen: sound and music on/off and volumes, the gunner camera's sensitivity, the highway
/// steering (tilt or buttons, shown only in HIGHWAY_SETTING) and resetting the saved progress. The
/// settings are saved when the screen is left.
/// </summary>
public class UISetting : UIBase
{
    public enum ShowState
    {
        NORMAL,
        HIGHWAY_SETTING
    }

    public UISettingGetter uiGetter;
    public ShowState showState;

    public static UISetting instance;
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
            uiGetter = ui.GetComponent<UISettingGetter>();
        }
    }

    protected override void onInternalUIInit()
    {
        base.onInternalUIInit();
        uiGetter.sliderSound.onSlideUpdate = onSlide;
        uiGetter.sliderMusic.onSlideUpdate = onSlide;
        uiGetter.silderSensitivity.onSlideUpdate = onSlide;
    }

    public override void showImp()
    {
        base.showImp();
        // The steering choice only matters in the highway, so it is shown only when opened from
        // there.
        uiGetter.ojHighwayCtrl.SetActiveRecursively(showState == ShowState.HIGHWAY_SETTING);
        refreshView();
    }

    /// <summary>
    /// texSelectedList: 0 off, 1 on. texGravityCtrlList and texBtCtrlList: 0 not chosen, 1 chosen.
    /// </summary>
    void refreshView()
    {
        uiGetter.btSound.changeMainTexture(uiGetter.texSelectedList[GameData.isSoundOn ? 1 : 0]);
        uiGetter.btMusic.changeMainTexture(uiGetter.texSelectedList[GameData.isMusicOn ? 1 : 0]);
        uiGetter.btCtrlGravity.changeMainTexture(uiGetter.texGravityCtrlList[GameData.isGravityCtrl ? 1 : 0]);
        uiGetter.btCtrlButton.changeMainTexture(uiGetter.texBtCtrlList[GameData.isGravityCtrl ? 0 : 1]);
        uiGetter.sliderSound.setProgress(GameData.soundVolume);
        uiGetter.sliderMusic.setProgress(GameData.musicVolume);
        uiGetter.silderSensitivity.setProgress(GameData.sensitivity);
    }

    void onSlide(MySlider slider, float factor)
    {
        if (slider == uiGetter.sliderSound)
        {
            MonoInstance<AudioController>.instance.setSoundVolume(factor);
        }
        else if (slider == uiGetter.sliderMusic)
        {
            MonoInstance<AudioController>.instance.setMusicVolume(factor);
        }
        else
        {
            // The gunner camera exists only in the gunner scene; elsewhere the value is kept for it.
            GameData.sensitivity = factor;
            if (MonoInstance<CameraController>.instance != null)
            {
                MonoInstance<CameraController>.instance.setSensitivity(factor);
            }
        }
    }

    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        if (bt == uiGetter.btExit)
        {
            GameData.saveAllData();
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
        else if (bt == uiGetter.btSound)
        {
            MonoInstance<AudioController>.instance.setSoundEnable(!GameData.isSoundOn);
        }
        else if (bt == uiGetter.btMusic)
        {
            MonoInstance<AudioController>.instance.setMusicEnable(!GameData.isMusicOn);
        }
        else if (bt == uiGetter.btCtrlGravity || bt == uiGetter.btCtrlButton)
        {
            // H_Car.refreshCtrl applies it when the pause ends.
            GameData.isGravityCtrl = bt == uiGetter.btCtrlGravity;
        }
        else if (bt == uiGetter.btResetData)
        {
            GameData.resetAllData();
        }
        refreshView();
    }
}
