/*
 * Once shoot() sets a target zombie, moves a bullet in local space toward the fixed point (0,1,0),
 * then applies H_Gun's damage to that zombie and hands the bullet back to H_Gun.
 */
using UnityEngine;

public class H_Bullet : MonoBehaviour
{
	public H_Zombie targetZombie;

	public  float speed = 100;
	public float distanceToAlive;
	public float timeToAlive;
	
	public float  distanceFlag;
	public float timeFlag;

	public Vector3 startLocalPos;
	private Vector3 targetLocalPos = new Vector3(0,1,0);

	public Vector3 direction;

	public void reset(){
		distanceFlag = 0;
		timeFlag = 0;
	}

	public void shoot(H_Zombie zombie){
		this.targetZombie = zombie;
		this.startLocalPos = this.transform.localPosition;

		Vector3 forward = (zombie.transform.position - this.transform.position).normalized;
		Vector3 eyeDir = (Camera.main.transform.position - this.transform.position).normalized;

		// The two cross products give the part of eyeDir perpendicular to forward, so the bullet's
		// up axis leans toward the camera.
		Vector3 autoUp = Vector3.Cross( forward  ,eyeDir );
		autoUp = Vector3.Cross(forward, - autoUp);

		this.transform.rotation = Quaternion.LookRotation(forward  ,autoUp);
	}

	void Update(){
		if(targetZombie != null){
			direction = (targetLocalPos - this.transform.localPosition).normalized;
			this.transform.localPosition += direction * speed * Time.deltaTime;

			// A negative dot product means the bullet has passed the target: a start offset of
			// (0,0,-5) and a current offset of (0,0,0.2) give -1.
			if(Vector3.Dot(startLocalPos - targetLocalPos,this.transform.localPosition - targetLocalPos) < 0){
				targetZombie.onShoot(MonoInstance<H_Gun>.instance.property_damage);
				MonoInstance<H_Gun>.instance.recycleBullet(this);
			}
		}
	}


}
