/*
 * Holds references to the settings screen's buttons, sliders, a control object and texture arrays
 * for other code to read; it has no behaviour of its own.
 */
using UnityEngine;

public class UISettingGetter : MonoBehaviour {
    public MyButton btExit;
    public MyButton btSound;
    public MyButton btMusic;
    public MyButton btResetData;
    public MyButton btCtrlGravity;
    public MyButton btCtrlButton;
    public MySlider sliderMusic;
    public MySlider sliderSound;
    public MySlider silderSensitivity;
    public GameObject ojHighwayCtrl;
    public Texture[] texSelectedList;
    public Texture[] texGravityCtrlList;
    public Texture[] texBtCtrlList;
}
