/*
 * Counts zombies closing in from each of four directions and shows one warning view for every
 * direction that has any. Whenever timeRegulator is ready, Update counts each new zombie within
 * warningDistance of its path's end under its creator's toCarDirection and enables that view.
 * onZombieDie, registered in Start, takes the count back down. While any count is positive, the
 * object turns with the camera's yaw and each enabled view's alpha is set from that angle.
 */
using UnityEngine;

public class Warning : MonoInstance<Warning>{
    public Transform cameraTrans;
    /// <summary>
    /// Squared threshold compared against squared distances, which avoids a square root;
    /// setWarningRange sets it.
    /// </summary>
    public float sqrWarnigDistance;
    public Renderer[] warningViewList = new Renderer[4];
    public Material[] warningViewMatList = new Material[4];

    public bool[] isWarningList = new bool[4];
    public float warningDistance = 5f;
    public bool isWarning;
    public Transform cameraTransform;
    public Regulator timeRegulator = new Regulator(0.5f);
    public int[] warningCountList = new int[4];

    public float lerpLengthAdd=22.5f;
    public float zeroAlphaSpace=10f;
    void Start()
    {
        EventManager.registerZombieDieEvent(onZombieDie);
        for (int i = 0; i < warningViewMatList.Length; i++)
        {
            // Renderer.material gives each renderer its own material instance, so later colour
            // changes affect only that view; warningViewList needs at least as many entries as the
            // material array.
            warningViewMatList[i] = warningViewList[i].material;
            warningViewList[i].enabled = false;
        }
    }

    /// <summary>
    /// Clears the counts and hides all views; no zombie's hasWarning flag is changed.
    /// </summary>
    public void reset()
    {
        isWarning = false;
        for (int i = 0; i < warningViewList.Length; i++)
        {
            warningViewList[i].enabled = false;
        }
        for (int i = 0; i < warningCountList.Length; i++)
        {
            warningCountList[i] = 0;
        }
    }

    public void setWarningRange(float range)
    {
        // A range of 10 gives warningDistance 14 and a squared threshold of 196; the default
        // warningDistance of 5 does not feed sqrWarnigDistance until this runs.
        warningDistance = range+4;
        sqrWarnigDistance = warningDistance * warningDistance;
    }

    void Update()
    {
        if (timeRegulator.isReady(Time.deltaTime))
        {
            for (int i = 0; i < ZombieListGetter.instance.currentZombies.Count; i++)
            {
                Zombie zombie = ZombieListGetter.instance.currentZombies[i];
                // hasWarning makes each zombie counted once, so onZombieDie can decrement exactly
                // once; bonus zombies, which onZombieDie skips, are not counted.
                if (!zombie.hasWarning && !zombie.isBonusZombie)
                {
                    if ((zombie.pathHelper.getEndPos() - zombie.getPos()).sqrMagnitude < sqrWarnigDistance)
                    {
                        // The direction's integer value indexes the four-entry arrays, so it must
                        // lie between 0 and 3.
                        int carDirection = (int)(zombie.creator.toCarDirection);
                        warningCountList[carDirection]++;
                        updateState(carDirection);
                        zombie.hasWarning = true;
                    }
                }
            }
        }
        if (isWarning)
        {
            // Copies the camera's yaw into the z rotation and keeps x and y.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, cameraTransform.eulerAngles.y);
            updateWarningView(transform.eulerAngles.z);
        }
    }

    private void updateWarningView( float angle)
    {
        // eulerAngles already lie between 0 and 360, so one wrap is enough.
        if (angle<0f)
        {
            angle += 360f;
        }
        else if (angle>360f)
        {
            angle -= 360f;
        }
        float alpha = 0f;

        if (warningViewList[0].enabled)
        {
            // View 0 is centred on 0 degrees, so its window wraps: with the defaults, angles above
            // 292.5 are mirrored as 360 minus the angle, and outside the window the view is fully
            // opaque.
            if (angle > 360 - 45-lerpLengthAdd || angle < 45 + lerpLengthAdd)
            {
                float angleVal=angle;
                if (angle > 360 - 45 - lerpLengthAdd)
                {
                    angleVal = 360 - angle;
                }
                float angleZero = angleVal;
                // Within zeroAlphaSpace of the centre alpha is 0, and beyond that the offset
                // shrinks by zeroAlphaSpace. With the defaults the divisor is 57.5, so 40 degrees
                // off centre gives 30 / 57.5, about 0.52, and 67.5 degrees gives 1.
                if ((angleZero>-zeroAlphaSpace)&&(angleZero<zeroAlphaSpace))
                {
                    angleZero = 0f;
                }
                else if (angleZero>=zeroAlphaSpace)
                {
                    angleZero -= zeroAlphaSpace;
                }
                else
                {
                    angleZero += zeroAlphaSpace;
                }

                alpha = angleZero / (45f - zeroAlphaSpace + lerpLengthAdd);
                warningViewMatList[0].color = new Color(1f, 1f, 1f, Mathf.Abs(alpha));
            }
            else
            {
                warningViewMatList[0].color = new Color(1f, 1f, 1f, 1f);
            }
        }
        for (int i = 1; i < warningViewMatList.Length; i++)
        {
            if (warningViewList[i].enabled)
            {
                // View i covers 90·i ± (45 + lerpLengthAdd); with the defaults view 1 spans 22.5
                // to 157.5 around 90, and both 60 and 120 degrees give an alpha of 20 / 57.5,
                // about 0.35.
                if (angle > (i - 1) * 90+45 - lerpLengthAdd && angle < i * 90+45 + lerpLengthAdd)
                {
                    float angleZero = angle - 90 * i;
                    if ((angleZero > -zeroAlphaSpace) && (angleZero < zeroAlphaSpace))
                    {
                        angleZero = 0f;
                    }
                    else if (angleZero >= zeroAlphaSpace)
                    {
                        angleZero -= zeroAlphaSpace;
                    }
                    else
                    {
                        angleZero += zeroAlphaSpace;
                    }

                    alpha = angleZero / (45f - zeroAlphaSpace + lerpLengthAdd);
                    warningViewMatList[i].color = new Color(1f, 1f, 1f, Mathf.Abs(alpha));
                }
                else
                {
                    warningViewMatList[i].color = new Color(1f, 1f, 1f, 1f);
                }
            }
        }
    }

    public void updateState(int carDirection)
    {
        if (warningCountList[carDirection] > 0)
        {
            warningViewList[carDirection].enabled = true;
            isWarning = true;
        }
        else
        {
            warningViewList[carDirection].enabled = false;
            // The view for this direction goes off, but isWarning stays true while any other
            // direction still has a count.
            for (int i = 0; i < warningCountList.Length; i++)
            {
                if (warningCountList[i] > 0)
                {
                    return;
                }
            }
            isWarning = false;
        }
    }

    public void onZombieDie(Zombie zombie)
    {
        // Bonus zombies are never counted, so they are skipped here too.
        if (zombie.isBonusZombie)
        {
            return;
        }

        if (zombie.hasWarning)
        {
            int carDirection = (int)(zombie.creator.toCarDirection);
            warningCountList[carDirection]--;
            updateState(carDirection);
        }
        
    }
}
