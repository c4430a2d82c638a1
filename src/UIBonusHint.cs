/*
 * A bonus popup that shows a "+N" or "+N%" label beside an icon chosen by bonus type, then either
 * plays its stock animation in place or flies to a screen target. playAnim with a target records
 * the start position and a slightly random duration. It gives that duration to the recycler and
 * returns it to the caller, and Update then moves the popup every frame. Both playAnim overloads
 * restart the Animation and set the recycler's duration.
 */
using UnityEngine;

public class UIBonusHint : ObjectBase
{
    public Animation animationHolder;
    public MyText txtAdd;
    public MyImage imgBonus;
    public Texture[] bonusTextures;
    public BonusType bonusType;

    public bool isMoveToTarget;
    public float timeFlag;
    public Vector2 startPos;
    public Vector2 targetPos;
    public AutoRecycler recycler;
    public AnimationCurve curve;
    float playAnimTime=1f;
    float playToTargetAnimTime = 1f;
    bool isMoveToUp;

    public void setAddCount(int count)
    {
        txtAdd.text = "+" + count;
    }

    public void setAddPercent(int percent)
    {
        txtAdd.text = "+" + percent + "%";
    }

    public void setBonusType(BonusType _bonusType)
    {
        this.bonusType = _bonusType;
        // The enum's integer value indexes bonusTextures, so the array needs one texture per
        // BonusType value, in enum order.
        imgBonus.setTexture(bonusTextures[(int)_bonusType]);
    }

    public override void show()
    {
        base.show();
        // The icon starts half-bright and fully transparent each time the hint is shown.
        imgBonus.guiTexture.color = new Color(0.5f,0.5f,0.5f,0f);
    }

    public void playAnim()
    {
        animationHolder.Stop();
        animationHolder.Play();
        isMoveToTarget = false;
        // The in-place animation gets a fixed one-second recycler duration and turns off the
        // flight in Update.
        recycler.duration = playAnimTime;
    }

    /// <summary>
    /// 播放到目标动画
    /// </summary>
    public float playAnim(Vector2 _targetPos)
    {
        animationHolder.Stop();
        animationHolder.Play("ui_bonus_add_alpha");
        isMoveToTarget = true;
        timeFlag = 0f;
        startPos = transform.position;
        targetPos = _targetPos;
        // The duration falls between 0.9 and 1.1 seconds; the same value drives the flight rate
        // and is returned so the caller can time the arrival.
        playToTargetAnimTime =1f+Random.Range(-0.1f,0.1f);
        recycler.duration = playToTargetAnimTime;
        // Resets the animated child to the parent's origin so the flight starts exactly at the
        // recorded start position.
        animationHolder.transform.localPosition = Vector3.zero;
        // A target above the start gets the curve on y, else on x; the other axis moves linearly.
        if (targetPos.y>startPos.y)
        {
            isMoveToUp = true;
        }
        else
        { 
            isMoveToUp = false;
        }
        return playToTargetAnimTime;
    }

    void Update()
    {
        if (isMoveToTarget)
        {
            timeFlag += Time.deltaTime;
            // rate is not clamped; with a 1 s duration, 0.5 s in gives rate 0.5 and puts the
            // linear axis halfway, while the curved axis takes curve.Evaluate(0.5).
            float rate = timeFlag / playToTargetAnimTime;
            float curveValue = curve.Evaluate(rate);
            float x = Mathf.Lerp(startPos.x, targetPos.x,isMoveToUp?rate:curveValue);
            float y = Mathf.Lerp(startPos.y, targetPos.y, isMoveToUp ? curveValue : rate);
            // Only x and y move; z stays as it was.
            transform.position = new Vector3(x, y,transform.position.z);          
        }
    }
}
