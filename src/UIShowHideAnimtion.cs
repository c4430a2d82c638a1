/*
 * Runs the show and hide transitions as named clips on an Animation component, then polls it each
 * frame and fires the matching callback once nothing is playing. If the component has no clip with
 * that name, the callback runs at once, inside startShow or startHide, before they return.
 */
using UnityEngine;

public class UIShowHideAnimtion : UIShowHideAnimBase {
    public Animation animationHolder;

    public string strShowAnim = "ui_show";
    public string strHideAnim = "ui_hide";

    public override void startShow()
    {
        // The indexer yields null when no clip by that name exists on the component.
        if (animationHolder[strShowAnim]!=null)
        {
            state = ShowHideAnimState.SHOWING;
            animationHolder.Play(strShowAnim);
        }
        else
        {
            onAnimShowOver();
        }
    }

    public override void startHide()
    {
        if (animationHolder[strHideAnim] != null)
        {
            state = ShowHideAnimState.HIDING;
            animationHolder.Play(strHideAnim);
        }
        else
        {
            onAnimHideOver();
        }
    }

    void Update()
    {
        if (state == ShowHideAnimState.SHOWING)
        {
            // isPlaying is true while any clip on the component plays, not only the show clip.
            if (!animationHolder.isPlaying)
            {
                onAnimShowOver();
            }
        }
        else if (state == ShowHideAnimState.HIDING)
        {
            if (!animationHolder.isPlaying)
            {
                onAnimHideOver();
            }
        }
    }

    public void onAnimShowOver()
    {
        state = ShowHideAnimState.NULL;
        if (onShowAnimOver != null)
        {
            onShowAnimOver(this);
        }
    }

    public void onAnimHideOver()
    {
        state = ShowHideAnimState.NULL;
        if (onHideAnimOver != null)
        {
            onHideAnimOver(this);
        }
    }
}
