/*
 * Drives the camera through three timed moves in Update: an intro glide from featureTrans to the
 * starting pose, a slowing forward drift after the car dies, and a return to the starting position
 * that then restarts the car. LateUpdate separately eases a holder's x toward the car.
 */
using UnityEngine;

public class H_CameraController : MonoInstance<H_CameraController> {

	private bool isCarDie = false;
	private float slowDownDistance = 50;

	private float accelerate = 0;
	private float speed = 0;

	private Vector3 startBackPos;
	public AnimationCurve curve;
	
	
	/// <summary>
	/// Shared by the feature glide and the return move, each of which resets it to zero when
	/// started.
	/// </summary>
	private float timeFlag = 0;
	private float backToOriginTime = 2;
	private bool isBack = false;
	
	public Transform featureTrans;
	private Vector3 originPos;
	private Quaternion originRotation;
	private bool isShowFeature = false;
	private float featureTime = 2f;

	public Transform xMoveHolder;
	public float deltaFactor =5;

	void Awake(){
		base.Awake();
		originPos = this.transform.position;
		originRotation = this.transform.rotation;

		// The starting pose is saved first; the camera then opens on the feature view until
		// showFeature() glides it back.
		this.transform.position = featureTrans.position;
		this.transform.rotation = featureTrans.rotation;
	}

	public void reset(){
		this.transform.position = originPos;
		isCarDie = false;
	}

	void Update(){

		if(isShowFeature){
			timeFlag += Time.deltaTime;
			if(timeFlag > featureTime){
				isShowFeature = false;
			}

			float factor = curve.Evaluate(timeFlag/featureTime);
			this.transform.position = Vector3.Lerp(featureTrans.position ,originPos,factor);
			this.transform.rotation = Quaternion.Lerp (featureTrans.rotation,originRotation,factor);
		}

		if(isCarDie){
			speed -= Time.deltaTime * accelerate;
			if(speed < 0){
				speed = 0;
				isCarDie = false;
			}
			else{
				this.transform.position += Vector3.forward * speed * Time.deltaTime;
			}
		}

		if(isBack){
			timeFlag += Time.deltaTime;
			if(timeFlag > backToOriginTime){
				timeFlag = backToOriginTime;
				isBack = false;
				this.transform.position = originPos;

				H_Car.instance.startDrive();
			}
			else{
				this.transform.position = Vector3.Lerp(startBackPos,originPos,curve.Evaluate(timeFlag/backToOriginTime));
			}
		}
	}

	public void LateUpdate(){

		deltaFactor = Mathf.Lerp(deltaFactor,5,Time.deltaTime*1f) ;
		// Eases toward 70% of the car's x, so a car at x=10 gives a target of 7; deltaFactor
		// drifts back toward 5 over time.
		xMoveHolder.localPosition = new Vector3(Mathf.Lerp(xMoveHolder.localPosition.x, H_Car.instance.transform.position.x *0.7f,Time.deltaTime*deltaFactor),0,0);
	}

	public void startCarDieMove(float startSpeed){
		isCarDie = true;
		// Constant deceleration v²/(2d) stops the camera after slowDownDistance: a startSpeed of
		// 20 gives 4 units/s², which stops it in 5 seconds after 50 units.
		this.accelerate = startSpeed * startSpeed / (2 * slowDownDistance);
		this.speed = startSpeed;
	}

	public void backToOrigin(){

		isBack = true;
		this.startBackPos = this.transform.position;
		this.timeFlag = 0;
		this.isCarDie = false;

	}

	public void showFeature(){
		isShowFeature = true;
		timeFlag = 0;
	}


}
