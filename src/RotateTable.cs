/*
 * Spins a wheel-like table by drag or flick and lets it coast to a stop. The owner must call the
 * lowercase update every frame. It runs three states: STOP waits for a press inside the input
 * rectangle, and HAND_HOLDING turns the table with the finger while feeding per-frame angles into
 * a FlickSpeed. On release the table either stops or enters ROTATING. ROTATING either follows a
 * time/angle curve adjusted to land on a chosen angle, or decays the speed until its sign flips.
 * The start and end events report the table's y angle.
 */
using UnityEngine;

/// <summary>
/// 旋转桌子
/// </summary>
public class RotateTable : MonoBehaviour
{
	public ParticleSystem particleSpark;
	public delegate void RotateEndEvent(float angle);
	
	public enum State
	{
		STOP,
		HAND_HOLDING,
		ROTATING
	};
	
	public RotateEndEvent rotateEndEvent;
	public RotateEndEvent rotateStartEvent;
	public float speed;
	public float accelerate;
	
	public State state;
	
	public Vector2 sceenCenter;
	public Vector2 preTouchPos;
	
	//以复数型的方式计算下滑时间和滑过的角度时间
	public float timeFlag;
	//已经旋转了的角度
	public float totalAngleRotate;
	public AnimationCurve curveSpeedTime;//输入初始速度(0-1) 输出下滑的时间
	public AnimationCurve curveTimeAngle; //输入时间 输出角度
	MyCurve mCurveTimeAngle;
	
	public bool isCurveLerp;
	public float startAngle;
	public float lerpTotalTime;
	public float lerpTotalAngle;
	int sign;
	
	public Transform point;
	public Transform tableHolder;
		
	private float targetPointAngle;
	
	private Rect relInputRect;
	
	//曲线最终停下时的角度
	public float destinationAngle;
	
	/// <summary>
	/// These constants scale the curves: inputs are normalised by maxTotalTime or maxSpeed, and
	/// outputs are scaled by maxTotalAngle.
	/// </summary>
	private const float maxTotalAngle = 3894.6f;
	private const float maxTotalTime = 7.99f;
	private const float maxSpeed = 2000f;
	
	private float currentMaxSpeed = 1000f;
	private float currentMinSpeed = 500f;
	
	//输入范围
	private Rect relativeInputRect = new Rect(0f,0,1, 0.875f);
	
	//收集滑屏速度到队列中
	FlickSpeed flickSpeedQueue = new FlickSpeed(32, 0.2f);
	
	//圆环半径
	private const float relativeRadius_Height = 0.3f;
	private float radius;
	private float squareRadius;
	
	private float cicleLength;
	
	private float preAngle;
	
	private void Start()
	{
		// Later code uses mCurveTimeAngle.evaluate to turn time into angle and getFirstTimeByValue
		// to turn angle back into time.
		mCurveTimeAngle = new MyCurve(curveTimeAngle, 480, true);
		relInputRect = new Rect(relativeInputRect.x * Screen.width, relativeInputRect.y * Screen.height,
			relativeInputRect.width * Screen.width, relativeInputRect.height * Screen.height);
		
		// On a 1080-pixel-high screen the radius is 324 px and the circumference is about 2036 px.
		radius = relativeRadius_Height * Screen.height;
		squareRadius = radius * radius;
		cicleLength = Mathf.PI * 2 * radius; 
	}
	
	private void OnEnable()
	{
		fixedTransform();
	}
	
	/// <summary>
	/// 将transform平移到相机屏幕上靠近底部的物体
	/// </summary>
	private void fixedTransform()
	{
		Vector3 v3offset = Vector3.forward; //物体距离相机的距离
		Vector3 v3Rotation = new Vector3(90, 180, 0); //旋转
		Quaternion qUserDefine = Quaternion.Euler(v3Rotation);

		Vector3 v3Position = Camera.main.transform.TransformPoint(v3offset); 
		Quaternion qRotation = Camera.main.transform.rotation * qUserDefine;
	
		transform.position = v3Position;
		transform.rotation = qRotation;
		
		// Read after the table is moved, so the centre used for drag angles matches its new place.
		sceenCenter = Camera.main.WorldToScreenPoint(tableHolder.position);
	}
	
	public void setEnabled(bool isEnable)
	{
		enabled = isEnable;
		if(!enabled)
		{
			particleSpark.Stop();
		}
	}
	
	public void update()
	{
		if(!enabled)
			return;
		//速度为零时,停下
		if(state == State.STOP)
		{
			bool isAnyTouch = false;
			Vector2 touchPos = Vector2.zero;
			
			// On Android only the first touch counts; on other platforms the left mouse button
			// does.
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Input.touchCount > 0)
				{
					Touch firstTouch = Input.GetTouch(0);
					if(firstTouch.phase == TouchPhase.Began)
					{
						isAnyTouch = true;
						touchPos = firstTouch.position;
					}
				}
			}
			else
			{
				if(Input.GetMouseButtonDown(0))
				{
					isAnyTouch = true;
					touchPos = Input.mousePosition;
				}
			}
			
			if(isAnyTouch && isInInputRect(touchPos))
			{
				preTouchPos = touchPos;
				// Clears the last gesture's samples so they cannot affect this flick's speed.
				flickSpeedQueue.reset();
				timeFlag = 0;
				setState(State.HAND_HOLDING);
			}
		}
		else if(state == State.ROTATING)
		{
			//如果是曲线插值过去
			if(isCurveLerp)
			{
				// timeFlag counts down from lerpTotalTime, and the curve value at the remaining
				// time is the angle still to turn, so the table sits at lerpTotalAngle minus that.
				timeFlag -= Time.deltaTime;
				if(timeFlag < 0)
				{
					timeFlag = 0;
					// Snaps exactly to the target on the last frame.
					tableHolder.localEulerAngles = new Vector3(0, lerpTotalAngle + startAngle, 0);
					setState(State.STOP);
					
					if(rotateEndEvent != null)
					{
						rotateEndEvent(tableHolder.localEulerAngles.y); 
					}
				}
				else
				{
					float normalizedAngle = mCurveTimeAngle.evaluate(timeFlag / maxTotalTime);
					normalizedAngle = Mathf.Clamp01(normalizedAngle);
					float angle = normalizedAngle * maxTotalAngle;
					
					angle *= sign;
					tableHolder.localEulerAngles = new Vector3(0, lerpTotalAngle - angle + startAngle ,0);
					
					// Pitch follows the remaining normalised angle, offset by 0.3.
					MonoInstance<AudioController>.instance.audioRotateTable.pitch = 
						normalizedAngle + 0.3f;
				}
			}
			else
			{
				//以指数方式减速,
				float previousSpeed = speed;
				// Above 100 deg/s the deceleration is half the speed, so 1000 gives -500 deg/s²;
				// below it a fixed 50 deg/s² toward zero ends the spin in finite time.
				if(Mathf.Abs(speed) > 100f)
				{
					accelerate = (-speed) * 0.5f;
				}
				else
				{
					accelerate = -(speed / Mathf.Abs(speed)) * 50f;
				}
				speed += accelerate * Time.deltaTime;
				// A sign flip means the speed crossed zero, so the table stops without applying
				// this frame's move.
				if((previousSpeed * speed) < 0)
				{
					setState(State.STOP);
					if(rotateEndEvent != null)
					{
						rotateEndEvent(tableHolder.localEulerAngles.y); 
					}
				}
				else
				{
					tableHolder.localEulerAngles += Vector3.up * speed * Time.deltaTime;
					totalAngleRotate += speed * Time.deltaTime;
					
					timeFlag += Time.deltaTime;
				}
			}
		}
		else if(state == State.HAND_HOLDING)
		{
			//有可能每个平台的触摸点不一样
			
			bool isAnyTouch = false;
			bool isReleased = false;
			Vector2 currentTouchPos = Vector2.zero;
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Input.touchCount > 0)
				{
					isAnyTouch = true;
					Touch firstTouch = Input.GetTouch(0);
					currentTouchPos = firstTouch.position;
					// The release frame still applies its movement before the flick is evaluated.
					if(firstTouch.phase == TouchPhase.Ended || firstTouch.phase == TouchPhase.Canceled)
					{
						isReleased = true;
					}
				}
			}
			else
			{
				// The mouse is always present, so desktop holding ends only on button release.
				isAnyTouch = true;
				currentTouchPos = Input.mousePosition;
				if(Input.GetMouseButtonUp(0))
				{
					isReleased = true;
				}
			}
			
			if(!isAnyTouch)
			{
				setState(State.STOP);
			}
			else
			{
				Vector2 preDirection = preTouchPos - sceenCenter;
				Vector2 currentDirection = currentTouchPos - sceenCenter;
				
				float deltaAngle = 0;
				// Outside the radius, the drag length becomes an arc: 100 px on a 2036 px
				// circumference gives about 17.7°, signed by which side of the line to the centre
				// the move falls.
				if(currentDirection.sqrMagnitude > squareRadius)
				{
					Vector2 direction = currentTouchPos - preTouchPos;
					Vector2 twoPointDirection = sceenCenter - preTouchPos;
					int dragSign = 1;
					if(MathHelper.isDirectionAtDirecitonRight(twoPointDirection,direction))
						dragSign = -1;
					deltaAngle = direction.magnitude / cicleLength * 360f * dragSign;
				}
				else
				{
					if(preDirection == currentDirection)
					{
						deltaAngle = 0;
					}
					else
					{
						// Vector2.Angle is unsigned (0 to 180), so the sign is applied below.
						deltaAngle = Vector2.Angle(preDirection, currentDirection);	
					}
					// Caps a single frame's turn near the centre, where small moves give large
					// angles; the capped turn keeps the drag's direction.
					if(deltaAngle > 45f)
					{
						deltaAngle = 45f; 
					}
					if(!MathHelper.isDirectionAtDirecitonRight(preDirection,currentDirection))
					{
						deltaAngle *= (-1);
					}
				}
				
				preTouchPos = currentTouchPos;
				// A zero angle gives sign -1.
				sign = deltaAngle > 0 ? 1 : -1;
				
				
				//每次的偏移量
				tableHolder.localEulerAngles += Vector3.up * (deltaAngle);
				timeFlag += Time.deltaTime;
				
				//置入滑动速度队列
				flickSpeedQueue.update(deltaAngle, Time.deltaTime);
				
				if(isReleased)
				{
					//计算速度
					speed = flickSpeedQueue.getSpeed();
					
					
					if(GameController.isLog)
					{
						Debug.Log("sumspeed" + speed);
					}
					
					// Flicks under 500 deg/s stop; faster ones are clamped to ±1000.
					if(Mathf.Abs(speed) < currentMinSpeed)
					{
						setState(State.STOP);
					}
					else
					{
						//抹去多余的速度
						speed = Mathf.Clamp(speed, -currentMaxSpeed, currentMaxSpeed);
						
						sign = speed > 0 ? 1 : -1;
						//重置总角度集合
						totalAngleRotate = 0;
						timeFlag = 0 ;
						//			计算出角度
						if(isCurveLerp)
						{
							startAngle = tableHolder.localEulerAngles.y;
							// First finds the natural stop angle for this speed, then shifts it to
							// land on the wanted destination.
							lerpTotalTime = getTotalTimeByV0(speed);
							lerpTotalAngle = mCurveTimeAngle.evaluate(lerpTotalTime/maxTotalTime) * maxTotalAngle;
							lerpTotalAngle = lerpTotalAngle * sign;
							
							//1、对齐偏差值
							float preDestination = (lerpTotalAngle + startAngle) % 360;
							destinationAngle = getWantedDestination();
							if(preDestination < 0)
								preDestination += 360;
							float differenceAngle = destinationAngle - preDestination;
							lerpTotalAngle += differenceAngle;
							
							// Adds whole turns to short spins: under 360 gets two turns and under
							// 720 gets one. The landing angle modulo 360 is kept.
							if(Mathf.Abs(lerpTotalAngle) < 360)
							{
								lerpTotalAngle += sign * 360 * 2;
							}
							else if(Mathf.Abs(lerpTotalAngle) < 360 * 2)
							{
								lerpTotalAngle += sign * 360;
							}
							
							if(GameController.isLog)
							{
								Debug.Log("wantedAngle:" + destinationAngle);
							}
							
							// Converts the adjusted angle back into a time so the duration matches
							// the new distance.
							lerpTotalTime = mCurveTimeAngle.getFirstTimeByValue(Mathf.Abs(lerpTotalAngle/maxTotalAngle)) * maxTotalTime;
							lerpTotalTime = Mathf.Abs(lerpTotalTime);
							
							// ROTATING counts this down to zero.
							timeFlag = lerpTotalTime;
						}
						
						setState(State.ROTATING);
						
						if(rotateStartEvent != null)
						{
							rotateStartEvent(tableHolder.localEulerAngles.y); 
						}
					}
				}
			}
		}
		
		updatePoint();
	}
	
	void updatePoint()
	{
		bool isSparkPoint = false;
		if(state == State.HAND_HOLDING)
		{
			if(Mathf.Abs(flickSpeedQueue.getSpeed()) > 100f)
				isSparkPoint = true;
		}
		else if(state == State.ROTATING)
		{
			// DeltaAngle handles the wrap at 360, so crossing 0 does not look like a huge speed.
			float deltaAngle = Mathf.DeltaAngle(preAngle, tableHolder.localEulerAngles.y);
			preAngle = tableHolder.localEulerAngles.y;
			if(Mathf.Abs(deltaAngle / Time.deltaTime) > 100f)
			{
				isSparkPoint = true;
			}
		}
		else if(state == State.STOP)
		{
			isSparkPoint = false;
		}
		
		if(isSparkPoint)
		{
			if(!particleSpark.isPlaying)
			{
				particleSpark.time = 0f;
				particleSpark.Play();
			}
		}
		else
		{
			if(particleSpark.isPlaying)
				particleSpark.Stop();
		}
		
		if(state == State.STOP)
			return;

		//距离最近的角度
		float rotateAngle = tableHolder.localEulerAngles.y % 9;
		if(rotateAngle < 0)
			rotateAngle += 9;
		
		if(rotateAngle > 4.5f)
			rotateAngle = 9 - rotateAngle;
		rotateAngle *= 2;
		rotateAngle -= 4.5f;
		if(rotateAngle < 0)
		{
			rotateAngle = 0;
		}
		
		float pointNormalizedAngle = rotateAngle / 4.5f;
		
		pointNormalizedAngle = Mathf.Clamp(pointNormalizedAngle, -1f, 1f);
		
		// The pointer bends against the spin direction.
		if(sign > 0)
		{
			pointNormalizedAngle = -pointNormalizedAngle;
		}
		
		point.localEulerAngles = new Vector3(0, 12 * pointNormalizedAngle, 0);
	}
	
	private void setState(State newState)
	{
		state = newState;
	}
	
	private float getTotalAngleByV0(float v)
	{
		float vAbs = Mathf.Abs(v);
		
		return (v / vAbs) * (1.997f * (vAbs - 100) +  100);
	}
	
	private float getTotalTimeByV0(float v)
	{
		float vAbs = Mathf.Abs(v);
		float normalizedV = vAbs / maxSpeed;
		
		// The speed is normalised by 2000 and the curve output is scaled to seconds by 7.99.
		return curveSpeedTime.Evaluate(normalizedV) * maxTotalTime;
	}
	
	private bool isInInputRect(Vector2 touchPos)
	{
		// The rectangle is in pixels and spans the full width and the lower 87.5% of the screen,
		// since screen y starts at the bottom.
		return relInputRect.Contains(touchPos);
	}
	
	protected virtual float getWantedDestination()
	{
		// Integer Random.Range excludes its maximum, so this is a multiple of 9 from 0 to 351;
		// overriding it changes where flicks land.
		return Random.Range(0,40) * 9;
	}
	
	public void setAngle(float angle)
	{
		tableHolder.localEulerAngles = new Vector3(0, angle, 0); 
	}
}
