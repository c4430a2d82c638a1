/*
 * Base for transition animations: subclasses override startShow and startHide, track progress in
 * state and timeFlag, and call onShowAnimOver or onHideAnimOver when done. The default start
 * methods do nothing, and isAnimating reports true whenever state is not NULL.
 */
using UnityEngine;

public class UIShowHideAnimBase : MonoBehaviour
{
    /// <summary>
    /// 动画状态
    /// </summary>
    public enum ShowHideAnimState
    {
        NULL = 0, //无状态
        SHOWING = 1, //显示
        HIDING = 2, //隐藏
    }
    public delegate void ShowHideAnimEvent(UIShowHideAnimBase showHideAnim);



    public ShowHideAnimState state;
    public float timeFlag;

    /// <summary>
    /// 动画执行完毕后的回调
    /// </summary>
    public ShowHideAnimEvent onShowAnimOver;
    public ShowHideAnimEvent onHideAnimOver;

    public virtual void startShow()
    {

    }

    public virtual void startHide()
    {

    }

    /// <summary>
    /// 当前是否处于动画状态
    /// </summary>
    /// <returns></returns>
    public virtual bool isAnimating()
    {
        return state != ShowHideAnimState.NULL;
    }
}
