/*
 * Base for UI widgets: input is refused when the shared static flag, the widget's own flag or its
 * extra flag is set. Update drives updateAnim only between onStartAnim and onEndAnim, and helpers
 * compute GUITexture centres and scale insets to the screen.
 */
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    /// <summary>
    /// Static, so one assignment blocks every widget; UISwitcher sets it for the length of each
    /// switch.
    /// </summary>
    public static bool isAllIgnoreInput;//全局应当不接受输入

    public bool isIgnoreInput;//应当不接受输入
    public bool isExtraIgnoreInput;//为吃输入的ui显式设置
    public bool isAniming;

    public virtual bool ignoreInput()
    {
        return isAllIgnoreInput || isIgnoreInput || isExtraIgnoreInput;
    }

    public virtual void onStartAnim()
    {
        isAniming = true;
    }

    public virtual void onEndAnim()
    {
        isAniming = false;
    }

    public virtual void updateAnim()
    {

    }

    /// <summary>
    /// 初始化ui组件
    /// </summary>
    public virtual void init()
    {

    }

    /// <summary>
    /// 在ui其他组件初始化完成后再初始化的部分
    /// </summary>
    public virtual void postInit()
    {

    }

    public virtual void onHide()
    {

    }

    public void Update()
    {
        if (isAniming)
        {
            updateAnim();
        }
    }

    public virtual Vector3 getCenterPos()
    {
        return transform.position;
    }

    public Vector3 getGUITextureCenterPos(GUITexture gui)
    {
        // Centre of pixelInset in viewport units: x 100 and width 200 on an 800-pixel screen gives
        // (100 + 100) / 800 = 0.25.
        float x = (gui.pixelInset.width * 0.5f + gui.pixelInset.x) / Screen.width;
        float y = (gui.pixelInset.height * 0.5f + gui.pixelInset.y) / Screen.height;
        return gui.transform.position + new Vector3(x, y, 0f);
    }

    protected void textureAdaptScale(GUITexture guiTex)
    {
        // Each call multiplies the current inset again, so a texture must be adapted only once.
        MyScreen.init();
        float x = guiTex.pixelInset.x * MyScreen.screenScale.x;
        float y = guiTex.pixelInset.y * MyScreen.screenScale.y;
        float width = guiTex.pixelInset.width * MyScreen.screenScale.x;
        float height = guiTex.pixelInset.height * MyScreen.screenScale.y;
        guiTex.pixelInset = new Rect(x, y, width, height);
    }
}
