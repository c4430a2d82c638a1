/*
 * Moves and turns a first-person camera each frame from input. On platforms other than iPhone,
 * dragging with the right mouse button held turns it while the Vertical and Horizontal axes move
 * it. On iPhone, up to two unlocked touches turn it. An active joystick also moves it. Each turn
 * goes through updateRotate, which scales the pixel delta, caps the step, clamps pitch and, when
 * GameStateController asks, clamps yaw around starEulerY. setStartRotation fills starEulerY and
 * the yaw bounds that this clamp and startLerpRotate depend on, while the shake methods play clips
 * on cameraHolder whose layers Start assigns.
 */
using UnityEngine;

public class CameraController : MonoInstance<CameraController> {
    /// <summary>
    /// Caps each step of the pixel-based updateRotate at ±10 degrees, whatever the drag size or
    /// sensitivity.
    /// </summary>
    const float maxDeltaAngle = 10.0f;
    /// <summary>
    /// Longer frames are treated as this long for movement, so one slow frame cannot carry the
    /// camera a long way.
    /// </summary>
    public const float MAX_DELTA_TIME = 0.06666667f;

    public float walkSpeed;

    public float rotateSensitivity_X;
    public float rotateSensitivity_Y;

    public float angleUpClamp;
    public float angleDownClamp;

    public Transform cameraHolder;

    public MyJoyStick joyStick;
    public BacklashSimulator backlashSimulator;
    public AnimationCurve curve;
    public Regulator timeRegulator = new Regulator();

    /// <summary>
    /// Both arrays are indexed by touch fingerId, and their 11 slots match the 0..10 filter in
    /// LateUpdate.
    /// </summary>
    Vector2[] preTouchPosList = new Vector2[11];
    bool[] isTouchUseFlags = new bool[11];

    public bool isLerpRotate = false;
    public float lerpRotateTime;
    Quaternion startLerpRotation;
    Quaternion targetLerpRotation;
    float lerpTimeFlag;

    public AnimationCurve curveLerpRotate; 


    void Start()
    {
        // Made here from the pitch clamps, so it replaces anything assigned in the inspector.
        backlashSimulator = new BacklashSimulator(transform, angleUpClamp, angleDownClamp);
        dpi = Screen.dpi;

        // Outside iPhone a fixed 200 is used, so in inch mode a 200-pixel mouse drag counts as one
        // inch.
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            dpi = 200; 
        }

        ///////////////reg anim////

        animGunShake = cameraHolder .animation["camera_shake"];
         // In the legacy Animation component a clip on a higher layer takes precedence over lower
         // ones, so camera_car_die and camera_in (4) win over camera_shake_explode (3), which wins
         // over the little explosion (2).
         cameraHolder .animation["camera_shake_rocket_emit"].layer = 1;
         cameraHolder .animation["camera_shake_damaged"].layer = 1;
         cameraHolder.animation["camera_shake_explode"].layer = 3;
         cameraHolder.animation["camera_shake_explode_little"].layer = 2;
         cameraHolder.animation["camera_car_die"].layer = 4;
         cameraHolder.animation["camera_in"].layer = 4;
    }


    AnimationState animGunShake;


    void LateUpdate()
    {
        // Nothing runs while the game is paused or after the car has died, including backlash and
        // tutorial checks.
        if (MonoInstance<GameStateController>.instance.isPauseGame || MonoInstance<Car> .instance.hasDie )
        {
            return;
        }

        float deltaTime = Time.deltaTime;
      
        // Frames in heavy slow motion (time scale below 0.1) or with an almost zero frame time are
        // skipped entirely.
        if (Time.timeScale < 0.1f || deltaTime < 0.0001f)
        {
            return;
        }

        // While the eased rotation runs, input, movement, backlash and the tutorial check are all
        // skipped.
        if (isLerpRotate)
        {
            // Uses the uncapped frame time, because the MAX_DELTA_TIME cap is applied only below
            // this block.
            lerpTimeFlag += deltaTime;

            // On the frame that overshoots, the ratio passes 1, for example 0.52 / 0.5 = 1.04; the
            // curve's value there depends on its wrap mode, and Slerp clamps its t to 0..1.
            if (lerpTimeFlag > lerpRotateTime)
            {
                //lerp over
                isLerpRotate = false;
            }

            transform.rotation = Quaternion.Slerp(startLerpRotation, targetLerpRotation,
                   curveLerpRotate.Evaluate(lerpTimeFlag / lerpRotateTime));

            return;
        }

        if (deltaTime > MAX_DELTA_TIME)
        {
            deltaTime = MAX_DELTA_TIME;
        }

        #region control
      

        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // The press only records the cursor, so the first drag delta is measured from where
            // the button went down and not from an old position.
            if (Input.GetMouseButtonDown(1))
            {
                preTouchPos = Input.mousePosition;
            }
            else if (Input.GetMouseButton(1))
            {
                // Movement is turned by the camera's full rotation, so "forward" follows where it
                // looks, including pitch.
                Vector3 movement = Vector3.forward * Input.GetAxis("Vertical");
                movement += Vector3.right * Input.GetAxis("Horizontal");
                transform.position += transform.rotation * movement * walkSpeed * deltaTime;
                Vector2 curPos = Input.mousePosition;
                Vector2 deltaPos = curPos - preTouchPos;
                preTouchPos = curPos;
                updateRotate(deltaPos);
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                int count = 0;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    // Ids outside the tracked 0..10 range would index past the arrays.
                    if (touch.fingerId > 10 || touch.fingerId < 0)
                    {
                        continue;
                    }

					// Locked fingers are skipped before any state change, so their tracked flag
					// and last position stay as they were.
					if (MonoInstance<TouchHelper>.instance.isTouchLocked(touch.fingerId))
					{
						continue;
					}

                    // A new touch only records its position; turning starts from its next reported
                    // phase.
                    if (touch.phase == TouchPhase.Began)
                    {
                        preTouchPosList[touch.fingerId] = touch.position;
                        isTouchUseFlags[touch.fingerId] = true;
                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {

                        // A tracked finger that lifts applies its last delta once and then stops
                        // being tracked.
                        if (isTouchUseFlags[touch.fingerId])
                        {
                            isTouchUseFlags[touch.fingerId] = false;
                            Vector2 newPos = touch.position;
                            Vector2 deltaPos = newPos - preTouchPosList[touch.fingerId];
                            updateRotate(deltaPos);
                            preTouchPosList[touch.fingerId] = newPos;
                        }

                    }
                    else
                    {
                        // A finger seen moving or held without having been tracked starts tracking
                        // here without turning, so it causes no jump.
                        if (!isTouchUseFlags[touch.fingerId])
                        {
                            preTouchPosList[touch.fingerId] = touch.position;
                            isTouchUseFlags[touch.fingerId] = true;
                        }
                        else
                        {
                            Vector2 newPos = touch.position;
                            Vector2 deltaPos = newPos - preTouchPosList[touch.fingerId];
                            updateRotate(deltaPos);
                            preTouchPosList[touch.fingerId] = newPos;
                        }
                    }

                    // Only touches that passed the filters count, and both counted touches turn
                    // the camera in turn, so two fingers dragging the same way turn it twice as
                    // far.
                    count++;
                    if (count >= 2)
                    {
                        break;
                    }
                }
            }
        }

        // Joystick movement is added after mouse or touch handling, using the stick's x and y as
        // strafe and forward.
        if (joyStick != null && joyStick.isInActiveState)
        {
            Vector3 movement = Vector3.forward * joyStick.position.y;
            movement += Vector3.right * joyStick.position.x;
            transform.position += transform.rotation * movement * walkSpeed * deltaTime;
        }

        #endregion
      
        backlashSimulator.simulate(deltaTime);

        // The tutorial gets the camera direction only on frames the regulator reports as ready.
        if (timeRegulator.isReady(deltaTime))
        {
            MonoInstance<TutorialController>.instance.onGunnerCameraLookDirection(transform);
        }
    }


    /// <summary>
    /// Vector2.Lerp clamps factor to 0..1; in inch mode a factor of 0.5 gives (30,7.5) to (90,22.5)
    /// halfway, which is (60,15) degrees per inch.
    /// </summary>
    public void setSensitivity(float factor)
    {
        Vector2 sensitivity;

        if (useInchSensitivity)
        {
            sensitivity = Vector2.Lerp(minSensitivityInch, maxSensitivityInch, factor);
        }
        else
        {

            sensitivity = Vector2.Lerp(minSensitivity, maxSensitivity, factor);

        }
        rotateSensitivity_X = sensitivity.x;
        rotateSensitivity_Y = sensitivity.y;

    }


     Vector2 preTouchPos;

     float dpi;


     bool hasTouch = false;


    /// <summary>
    /// Turns a pixel drag into degrees. With dpi 200 and a 100-pixel drag right, the drag is 0.5
    /// inch, and 0.5 × 60 gives 30, which is capped to 10 degrees of yaw.
    /// </summary>
    void updateRotate(Vector2 deltaPos)
    {
        Vector2 scaledDelta;


        if (useInchSensitivity)
        {
            scaledDelta = new Vector2(deltaPos.x / dpi, deltaPos.y / dpi);
        }
        else
        {
            scaledDelta = new Vector2(deltaPos.x / Screen.width, deltaPos.y / Screen.height);
        }

        float angleX = transform.eulerAngles.x;
        float angleY = transform.eulerAngles.y;


        // The vertical delta is negated because a positive X Euler angle pitches down in Unity, so
        // dragging up tilts the view up.
        float deltaAngleX = -scaledDelta.y * rotateSensitivity_Y;
        float deltaAngleY = scaledDelta.x * rotateSensitivity_X;


        //抗抖动
        deltaAngleX = Mathf.Clamp(deltaAngleX, -maxDeltaAngle, maxDeltaAngle);
        deltaAngleY = Mathf.Clamp(deltaAngleY, -maxDeltaAngle, maxDeltaAngle);



        angleX += deltaAngleX;
        angleY += deltaAngleY;


        // eulerAngles.x comes back in 0..360, so values at or above 270 are mapped below zero (350
        // becomes -10) for the clamp to -angleUpClamp..angleDownClamp to work.
        if (angleX >= 270)
        {
            angleX -= 360;
        }

        angleX = Mathf.Clamp(angleX, -angleUpClamp, angleDownClamp);

        // Yaw is unwrapped into a window of ±180 around starEulerY before clamping. With
        // starEulerY 270, bounds -60/60 and yaw 10: 370 stays at 370, and since 370 > 330 it is
        // set to 330. With yaw 200: 560 > 450 gives 200, which is raised to 210.
        if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
        {
            if (starEulerY > 180)
            {
                angleY += 360;
            }

            if (angleY > 180 + starEulerY)
            {
                angleY -= 360;
            }

            if (angleY < angleLeftClamp + starEulerY)
            {
                angleY = angleLeftClamp + starEulerY;
            }
            else if (angleY > angleRightClamp + starEulerY)
            {
                angleY = angleRightClamp + starEulerY;
            }
        }

        // Roll is kept from the current rotation and only pitch and yaw change.
        transform.eulerAngles = new Vector3(angleX, angleY, transform.eulerAngles.z);
    }


    /// <summary>
    /// A rate-based form in which the stick deflection × sensitivity × frame time gives degrees,
    /// with no screen scaling and no per-step cap, followed by the same pitch and yaw clamps.
    /// </summary>
    public void updateRotate(Vector2 joyPos, float deltaTime)
    {
        float angleX = transform.eulerAngles.x;
        float angleY = transform.eulerAngles.y;

        angleX += -joyPos.y * rotateSensitivity_Y * deltaTime ;
        angleY += joyPos.x * rotateSensitivity_X * deltaTime;

        if (angleX >= 270)
        {
            angleX -= 360;
        }

        angleX = Mathf.Clamp(angleX, -angleUpClamp, angleDownClamp);

        if (MonoInstance<GameStateController>.instance.isClampCameraAngle)
        {
            if (starEulerY > 180)
            {
                angleY += 360;
            }

            if (angleY > 180 + starEulerY)
            {
                angleY -= 360;
            }

            if (angleY < angleLeftClamp + starEulerY)
            {
                angleY = angleLeftClamp + starEulerY;
            }
            else if (angleY > angleRightClamp + starEulerY)
            {
                angleY = angleRightClamp + starEulerY;
            }
        }

        transform.eulerAngles = new Vector3(angleX, angleY, transform.eulerAngles.z);

    }



    const float tooHardAngle = 5;
    /// <summary>
    /// Treats pos as a direction and reports whether its yaw lies inside the clamp window shrunk by
    /// tooHardAngle on each side; it always returns true when clamping is off.
    /// </summary>
    public bool isPosCanHitWhenClampAngle(Vector3 pos)
    {
        if (!MonoInstance<GameStateController>.instance.isClampCameraAngle)
        {
            return true;
        }

        // Vector3.Angle gives only 0..180, so directions on the left side are mapped to 360 minus
        // that to get a full 0..360 yaw.
        float angle = Vector3.Angle(pos, Vector3.forward);

        if (!MathHelper.isDirectionAtDirecitonRight(Vector3.forward, pos))
        {
            angle = 360 - angle;
        }


        if (starEulerY > 180)
        {
            angle += 360;
        }

        if (angle > 180 + starEulerY)
        {
            angle -= 360;
        }
        // With bounds -60 and 60, only yaws from -55 to 55 around starEulerY are accepted.
        float minAngle = angleLeftClamp + tooHardAngle;
        float maxAngle = angleRightClamp - tooHardAngle;


        if (angle < minAngle + starEulerY)
        {
            return false;
        }
        else if (angle > maxAngle + starEulerY)
        {
            return false;
        }

        return true;


    }


    public void simulateBacklash()
    {
        backlashSimulator.onShoot();
    }

    /// <summary>
    /// Rewinds and enables camera_shake directly instead of calling Play, which would by default
    /// stop other clips on its layer.
    /// </summary>
    public void shake()
    {
        animGunShake.enabled = true;
       animGunShake.weight = 1;
        animGunShake.time = 0;
    }

   
    public void shakeDamaged()
    {
        // Only starts when not already playing, so the blood flash fires once per run of the clip.
        if (!cameraHolder .animation.IsPlaying("camera_shake_damaged"))
        {
            cameraHolder.animation.Play("camera_shake_damaged");
            UIPlaying.instance.flashScreenBlood();
        }
      
    }


    /// <summary>
    /// Play uses its default mode, stopping other clips on the same layer as the chosen clip.
    /// </summary>
    public void shakeExplode(bool isLittle)
    {
            if (isLittle)
            {
                cameraHolder.animation.Play("camera_shake_explode_little");
            }
            else
            {
                cameraHolder.animation.Play("camera_shake_explode");
            }
    }


    public void carDieShake()
    {
        cameraHolder.animation.Play("camera_car_die");
    }


    public void rocketEmitShake()
    {
       cameraHolder.animation.Play("camera_shake_rocket_emit");
        
    }


    #region use startlook to limit camera angle


    public float angleLeftClamp = 0;
    public float angleRightClamp = 0;

    public float starEulerY;


    /// <summary>
    /// Each entry holds the starting yaw in x, the left bound in y and the right bound in z,
    /// indexed by CarDirection; list_2 holds two entries per direction, one for each starting side.
    /// </summary>
    public Vector3[] angleHorizontalClampList_1;
    public Vector3[] angleHorizontalClampList_2;
    public Vector3[] angleHorizontalClampList_3;

    /// <summary>
    /// With clamping off, only the yaw is read from list_3 and the bounds keep their earlier
    /// values. A count of 1 uses list_1, a count of 2 uses list_2 at direction×2 plus side
    /// (direction 1 looking left is entry 2, right is 3), and any other count uses list_3.
    /// </summary>
    public void setStartRotation(CarDirection startLookDirection, int canLookDirectionCount)
    {
        int entryIndex = (int)startLookDirection;

        if (!MonoInstance<GameStateController>.instance.isClampCameraAngle )
        {
              starEulerY = angleHorizontalClampList_3[entryIndex].x;
        }
        else if (canLookDirectionCount == 1)
        {
            starEulerY = angleHorizontalClampList_1[entryIndex].x;

            angleLeftClamp = angleHorizontalClampList_1[entryIndex].y;
            angleRightClamp = angleHorizontalClampList_1[entryIndex].z;
        }
        else if (canLookDirectionCount == 2)
        {
            int sideIndex = MonoInstance<GameStateController>.instance.isTwoDirecontStartLookLeft ? 0 : 1;
            entryIndex = entryIndex * 2 + sideIndex;

            starEulerY = angleHorizontalClampList_2[entryIndex].x;

            angleLeftClamp = angleHorizontalClampList_2[entryIndex].y;
            angleRightClamp = angleHorizontalClampList_2[entryIndex].z;
        }
        else
        {
            starEulerY = angleHorizontalClampList_3[entryIndex].x;
            angleLeftClamp = angleHorizontalClampList_3[entryIndex].y;
            angleRightClamp = angleHorizontalClampList_3[entryIndex].z;
        }

        // Pitch is reset to 0 and yaw set to the start heading, and the radar is given the same
        // heading.
        transform.eulerAngles = new Vector3(0, starEulerY, transform.eulerAngles.z);

        radar.init(starEulerY);


    }

    /// <summary>
    /// LateUpdate advances this each frame, moving from the current rotation to a level rotation
    /// with no roll at starEulerY over lerpTime seconds along curveLerpRotate.
    /// </summary>
    public void startLerpRotate(float lerpTime)
    {
        lerpRotateTime = lerpTime;
        isLerpRotate = true;

        startLerpRotation = transform.rotation;
        targetLerpRotation = Quaternion.Euler(new Vector3(0, starEulerY, 0));

        lerpTimeFlag = 0;
    }


    private Vector3 targetPos;  


    #endregion


    /// <summary>
    /// The non-inch ranges are degrees per full screen width or height, and the inch ranges are
    /// degrees per inch, with yaw four times pitch; useInchSensitivity chooses between them in both
    /// setSensitivity and updateRotate.
    /// </summary>
    [SerializeField]
    static Vector2 minSensitivity = new Vector2(180, 90);
    [SerializeField]
    static Vector2 maxSensitivity = new Vector2(360, 180);

   static  bool useInchSensitivity = true;

   static  Vector2 minSensitivityInch = new Vector2(30, 30 / 4f);
   static  Vector2 maxSensitivityInch = new Vector2(90, 90 / 4f);

   public Radar radar;

    public void onShoot()
   {
   }


}
