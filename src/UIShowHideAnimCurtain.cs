/*
 * Fades a GUITexture curtain between allCoverColor and allTransparentColor over animTime seconds.
 * startShow begins covered and clears it, and startHide begins clear and covers it. Update
 * advances the timer, resets state to NULL at the end and fires the matching callback.
 */
using UnityEngine;

public class UIShowHideAnimCurtain : UIShowHideAnimBase {
    public GUITexture curtain;
    public Color allCoverColor=new Color(1f,1f,1f,0.5f);
    public Color allTransparentColor=new Color(1f,1f,1f,0f);
    public float animTime=1f;

    void Update()
    {
        if (state==ShowHideAnimState.SHOWING)
        {
            timeFlag += Time.deltaTime;
            // Color.Lerp clamps its factor at 1, so the overshoot on the last frame still yields
            // exactly the end colour.
            curtain.color = Color.Lerp(allCoverColor, allTransparentColor, timeFlag / animTime);
            // The test is strict, so the frame that first pushes timeFlag past animTime finishes
            // the animation.
            if (timeFlag>animTime)
            {
                state=ShowHideAnimState.NULL;
                // Disabled before the callback, so a callback that starts a new show keeps it on.
                curtain.enabled = false;
                if (onShowAnimOver!=null)
                {
                    onShowAnimOver(this);
                }
            }
        }
        else if (state == ShowHideAnimState.HIDING)
        {
            timeFlag += Time.deltaTime;
            curtain.color = Color.Lerp(allTransparentColor,allCoverColor,  timeFlag / animTime);
            if (timeFlag > animTime)
            {
                // Unlike the show branch, the curtain stays enabled here, left at the cover
                // colour.
                state = ShowHideAnimState.NULL;
                if (onHideAnimOver!=null)
                {
                    onHideAnimOver(this);
                }
            }
        }
    }

    public override void startShow()
    {
        curtain.color = allCoverColor;
        curtain.enabled = true;
        timeFlag = 0f;
        state = ShowHideAnimState.SHOWING;
    }

    public override void startHide()
    {
        curtain.color = allTransparentColor;
        curtain.enabled = true;
        timeFlag = 0f;
        state = ShowHideAnimState.HIDING;
    }
}
