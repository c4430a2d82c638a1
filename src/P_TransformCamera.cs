/*
 * Orbits and zooms the carport camera around a holder and animates between that orbit and fixed
 * feature viewpoints. Input only changes the wanted angles and target distance; updateRotate and
 * updateZoom then ease the real values toward them each frame. The state field runs normal,
 * to-feature, feature, to-normal: toFeature saves the orbit pose and starts the blend,
 * backToNormal blends back from wherever the camera is, and canSwitchView reports when no blend is
 * running. A blur mask fades in and out with those blends.
 */
using UnityEngine;

public class P_TransformCamera : MonoInstance<P_TransformCamera>
{
    public const int STATE_NORMAL = 0;
    public const int STATE_FEATURE = 1;
    public const int STATE_TO_FEATURE = 2;
    public const int STATE_TO_NORMAL = 3;
    
    /// <summary>
    /// Each frame step is capped at this value, so a slow frame moves the camera no further than a
    /// frame of this length would.
    /// </summary>
    public const float MAX_DELTA_TIME = 0.033333335f;

    public Transform cameraHolder;

    public float maxUpDownAngle = 45;
    public float minUpDownAngle = 0;

    public float minDistanceToTarget = 5;
    public float maxDistanceToTarget = 8;

    public Vector2 rotateSensitivity = new Vector2(500, 1000);

    public int state;

    private float wantedEulerX;
    private float wantedEulerY;

    private float curEulerX;
    private float curEulerY;

    private float targetDistance;

    private float preZoomDistance;

    public AnimationCurve curve;
    public MyCurve curveHelper;

    public Renderer blurMask;
    public Material blurMat;

    public bool isSmoothToNextFeature;

    public float smoothToNextFeatureTimeFlag;
    public Vector3 normalPos;
    public Quaternion normalRotation;

    public Vector3 featurePos;
    public Quaternion featureRotation;

    public float timeFlag;

    /// <summary>
    /// Starting zoom distance per car type.
    /// </summary>
    private float[] startTargetDistanceList = new float[] { 5.5f, 6.5f, 6.7f, 7f, 7.5f };

    public void updateZoom2Origin(int carType)
    {
        // Out-of-range types use the nearest end of the list: car type 7 reads index 4, giving
        // 7.5.
        targetDistance = startTargetDistanceList[Mathf.Clamp(carType, 0, startTargetDistanceList.Length - 1)];
    }

    void Start()
    {
        // The camera sits on the holder's negative local z axis; distance is the negation of that
        // z.
        transform.localPosition = new Vector3(0.0f, 0.0f, -maxDistanceToTarget);
        targetDistance = startTargetDistanceList[Mathf.Clamp(GameController.carType, 0, startTargetDistanceList.Length - 1)];

        wantedEulerX = MathHelper.getFixedAngle(minUpDownAngle);
        wantedEulerY = 0;

        // The holder's present angles seed both wanted and current angles, so the first eased
        // frames do not swing.
        wantedEulerX = cameraHolder.eulerAngles.x;
        wantedEulerY = cameraHolder.eulerAngles.y;
        curEulerX = wantedEulerX;
        curEulerY = wantedEulerY;

        curveHelper = new MyCurve(curve);

        blurMat = blurMask.material;
        float height, width;
        // Scales the mask to the camera's visible area at the mask's depth so it covers the whole
        // view.
        MathHelper.calculateClipPlaneSize(Camera.main, blurMask.transform.localPosition.z, out height, out width);

        blurMask.transform.localScale = new Vector3(width, 0f, height);
    }

    // Update is called once per frame
    void Update()
    {
        float deltaTime = Time.deltaTime;
        if (deltaTime > MAX_DELTA_TIME)
        {
            deltaTime = MAX_DELTA_TIME;
        }
        if (isSmoothToNextFeature)
        {
            smoothToNextFeatureTimeFlag += deltaTime;
            // Lerping by the frame time moves a fixed fraction of the remaining gap each frame;
            // after 3 seconds the move stops even if not arrived. This runs alongside whichever
            // state is active.
            transform.position = Vector3.Lerp(transform.position, featurePos, deltaTime);
            transform.rotation = Quaternion.Slerp(transform.rotation, featureRotation, deltaTime);
            if (smoothToNextFeatureTimeFlag > 3)
            {
                isSmoothToNextFeature = false;
            }
        }
        switch (state)
        {
            case STATE_NORMAL:
            default:
                if (Application.platform != RuntimePlatform.Android)
                {
                    if (Input.GetMouseButton(0))
                    {
                        updateRotateInput(new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")), deltaTime);
                    }
                    updateZoomInput(Input.GetAxis("Mouse ScrollWheel") * 10f);
                }
                else
                {
                    if (Input.touchCount > 0)
                    {
                        if (Input.touchCount == 1)
                        {
                            // Dividing by screen width makes a swipe across the same share of the
                            // screen turn the camera equally on any resolution.
                            updateRotateInput(Input.GetTouch(0).deltaPosition * 40 / Screen.width, deltaTime);
                        }
                        else if (Input.touchCount > 1)
                        {
                            Touch touch0 = Input.GetTouch(0);
                            Touch touch1 = Input.GetTouch(1);
                            // A newly placed finger resets the reference distance so the first
                            // pinch frame does not jump.
                            if (touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began)
                            {
                                preZoomDistance = Vector2.Distance(touch0.position, touch1.position);
                            }
                            else
                            {
                                float curDistance = Vector2.Distance(touch0.position, touch1.position);
                                float deltaPinch = curDistance - preZoomDistance;
                                preZoomDistance = curDistance;
                                // Spreading fingers shrinks the distance, zooming in. A pinch of
                                // half the screen height covers the whole range: on a
                                // 1000-pixel-high screen with range 5 to 8, spreading 100 pixels
                                // gives 100 × 3 × 2 / 1000 = 0.6 units closer.
                                updateZoomInput(deltaPinch * (maxDistanceToTarget - minDistanceToTarget) * 2 / Screen.height);
                            }
                        }
                    }
                }
                updateRotate(deltaTime);
                updateZoom(deltaTime);
                break;
            case STATE_FEATURE:

                break;
            case STATE_TO_FEATURE:
                timeFlag += deltaTime;
                // Progress comes from the curve helper over timeFlag; the blend ends once timeFlag
                // passes 1.
                float toFeatureProgress = curveHelper.evaluate(timeFlag);
                transform.position = Vector3.Slerp(normalPos, featurePos, toFeatureProgress);
                transform.rotation = Quaternion.Slerp(normalRotation, featureRotation, toFeatureProgress);
                blurMat.color = blurMat.color.setAlpha(Mathf.Lerp(0, 1, toFeatureProgress));
                if (timeFlag > 1)
                {
                    state = STATE_FEATURE;
                }
                break;
            case STATE_TO_NORMAL:
                timeFlag += deltaTime;
                float toNormalProgress = curveHelper.evaluate(timeFlag);
                transform.position = Vector3.Slerp(featurePos, normalPos, toNormalProgress);
                transform.rotation = Quaternion.Slerp(featureRotation, normalRotation, toNormalProgress);
                blurMat.color = blurMat.color.setAlpha(Mathf.Lerp(1, 0, toNormalProgress));
                if (timeFlag > 1)
                {
                    state = STATE_NORMAL;
                    blurMask.gameObject.active = false;
                    // Syncing wanted to current angles discards input gathered during feature
                    // states, such as the car switcher's steady turning, so the orbit does not
                    // jump when normal control resumes.
                    wantedEulerX = curEulerX;
                    wantedEulerY = curEulerY;
                }
                break;
        }
    }

    public void updateRotateInput(Vector2 deltaPos, float deltaTime)
    {
        // Vertical movement tilts and horizontal movement turns; only the tilt is clamped, so the
        // yaw can spin freely.
        wantedEulerX += -deltaPos.y * deltaTime * rotateSensitivity.x;
        wantedEulerY += deltaPos.x * deltaTime * rotateSensitivity.y;
        wantedEulerX = Mathf.Clamp(MathHelper.getFixedAngle(wantedEulerX), minUpDownAngle, maxUpDownAngle);
    }

    public void updateRotate(float deltaTime)
    {
        // At the capped frame time the factor is 0.1, so each frame covers a tenth of the
        // remaining angle.
        curEulerX = Mathf.Lerp(curEulerX, wantedEulerX, deltaTime * 3);
        curEulerY = Mathf.Lerp(curEulerY, wantedEulerY, deltaTime * 3);
        cameraHolder.eulerAngles = new Vector3(curEulerX, curEulerY, 0.0f);
    }

    public void updateZoomInput(float deltaZoomDistance)
    {
        // Positive input moves closer; the result stays between the minimum and maximum distance.
        targetDistance -= deltaZoomDistance;
        targetDistance = Mathf.Clamp(targetDistance, minDistanceToTarget, maxDistanceToTarget);
    }

    public void updateZoom(float deltaTime)
    {
        float distance = -transform.localPosition.z;
        distance = Mathf.Lerp(distance, targetDistance, deltaTime * 3);
        transform.localPosition = Vector3.forward * -distance;
    }

    public void toFeature(Vector3 _featurePos, Quaternion _featureRotation)
    {
        // A call in any other state leaves the blend target and state unchanged, yet still shows
        // the mask and stops any smooth move.
        if (state == STATE_NORMAL)
        {
            normalPos = transform.position;
            normalRotation = transform.rotation;

            featurePos = _featurePos;
            featureRotation = _featureRotation;

            timeFlag = 0;
            state = STATE_TO_FEATURE;
        }
        blurMask.gameObject.active = true;
        isSmoothToNextFeature = false;
    }

    public void backToNormal()
    {
        state = STATE_TO_NORMAL;

        // Starting the return blend from the present pose covers a camera moved by toNextFeature
        // after the first blend.
        featurePos = transform.position;
        featureRotation = transform.rotation;

        timeFlag = 0;
        isSmoothToNextFeature = false;

    }

    public bool canSwitchView()
    {
        return state == STATE_NORMAL || state == STATE_FEATURE;
    }

    public void toNextFeature(Vector3 pos, Quaternion rotation)
    {
        featurePos = pos;
        // Keeps the current rotation; the rotation argument is not used.
        featureRotation = transform.rotation;
        // Restarts the three-second smooth move in Update toward the new position.
        isSmoothToNextFeature = true;
        smoothToNextFeatureTimeFlag = 0;
    }
}
