/*
 * Shows nearby zombies as icons on a radar HUD. Every 0.5 s (gated by a Regulator), updateState
 * finds the closest zombie within the warning distance for each of four approach directions and
 * each of three zombie types, then places or hides the matching icon. Every frame, the map is
 * counter-rotated by the camera's yaw. A direction's flag renderer lights when zombies come from
 * that direction but none of them is in range.
 */
using UnityEngine;

public class Radar : MonoInstance<Radar>
{
	private float warningDistance;
	private float sqrWarningDistance;
	public const float zombieNearCarDistance = 4f;

	private float minDistance = 0.1f;
	private float maxDistance = 0.5f;
	
	private Regulator timeRegulator = new Regulator(0.5f);
	
	public Transform leftPivot;
	public Transform allHolder;
		
	public Transform transCarDirection;
	public Transform transMap;
	//扫描的动画
	public Animation scaner;
	
	//车左边的IconList
	public Transform[] L1List;
	public Transform[] L2List;
	public Transform[] L3List;
	
	public Transform cameraTrans;
	public Renderer[] renderDirComingFlags;
	
	private Zombie[] L1Zombies = new Zombie[4];
	private Zombie[] L2Zombies = new Zombie[4];
	private Zombie[] L3Zombies = new Zombie[4];
		
	
	private float[] L1MinSqrDistance = new float[4];
	private float[] L2MinSqrDistance = new float[4];
	private float[] L3MinSqrDistance = new float[4];
	
	private bool[] dirComingFlags = new bool[4];
	
	private void Awake()
	{
		base.Awake();
		
		// Scales the pivot's x by screen aspect relative to 5:3: at 5:3 it is unchanged, and at
		// 16:9 (1.78) it moves out by about 1.07 times.
		leftPivot.localPosition = new Vector3(leftPivot.localPosition.x * Screen.width / Screen.height / (5f/3f), 0, 0);
		
		hide();
		
		if(cameraTrans == null)
			cameraTrans = Camera.main.transform;
		
		setWarningRange(20f);
		
		//特效播放速度需要调快
		for(int i = 0; i < L2List.Length; ++i)
		{
			L2List[i].animation["radar_object_attack"].speed = 1.5f;
			L2List[i].animation["radar_object_flash"].speed = 1.5f;
			
			L3List[i].animation["radar_object_attack"].speed = 2f;
			L3List[i].animation["radar_object_flash"].speed = 2f;
		}
	}
	
	/// <summary>
	/// 雷达显示距离，根据主角车速设置
	/// </summary>
	/// <param name="range">雷达半径显示范围.</param>
	public void setWarningRange(float range)
	{
		// The range is measured beyond the near-car zone: range 20 gives a warning distance of 24
		// and a squared distance of 576.
		warningDistance = range + zombieNearCarDistance;
		sqrWarningDistance = warningDistance * warningDistance;
	}
	
	private void Update()
	{
		if(timeRegulator.isReady(Time.deltaTime))
		{
			updateState();
		}
		
		
		updateCarDirection();
	}
	
		
	public void init(float startEulerY)
	{
		if(cameraTrans == null)
			cameraTrans = Camera.main.transform;
		
		updateCarDirection();
	}
	
	public void show()
	{
		// The guard stops a second show from restarting the scan animation; the immediate
		// updateState shows current icons without waiting for the regulator.
		if(gameObject.active)
			return;
		gameObject.SetActiveRecursively(true);
		
		scaner.Play();
		
		updateState();
	}
		
	public void hide()
	{
		if(!gameObject.active)
			return;
		
		gameObject.SetActiveRecursively(false);
	}
	
	private void getMinDistanceZombie(Zombie [] zombies, float[] minSqrDistances, Zombie currentZombie)
	{
		if(currentZombie == null)
			return;
		
		float sqrDistanceToCar = currentZombie.getPos().sqrMagnitude;
		// The direction value is used as an index into four-entry arrays, so it must be 0 to 3.
		int dirIndex = (int)(currentZombie.creator.toCarDirection);
		// Minimums start at sqrWarningDistance, so an out-of-range zombie never wins; an in-range
		// one also clears its direction's coming flag.
		if(sqrDistanceToCar < minSqrDistances[dirIndex])
		{
			minSqrDistances[dirIndex] = sqrDistanceToCar;
			zombies[dirIndex] = currentZombie;
			dirComingFlags[dirIndex] = false;
		}
	}
	
	
	private void updateState()
	{
		// The per-type arrays hold four entries, so the icon lists must not be longer than four.
		for(int i = 0; i < L1List.Length; ++i)
		{
			L1Zombies[i] = null;
			L2Zombies[i] = null;
			L3Zombies[i] = null;
			L1MinSqrDistance[i] = sqrWarningDistance;
			L2MinSqrDistance[i] = sqrWarningDistance;
			L3MinSqrDistance[i] = sqrWarningDistance;
			dirComingFlags[i] = false;
		}
		
		
		for(int i = 0; i < ZombieListGetter.instance.currentZombies.Count; ++i)
		{
			int dirIndex = (int)ZombieListGetter.instance.currentZombies[i].creator.toCarDirection;
			
			// Raised for every zombie in a direction and cleared again below if any of them is in
			// range.
			dirComingFlags[dirIndex] = true;
		}
		
		
		
		for(int i = 0; i < ZombieListGetter.instance.currentZombies.Count; ++i)
		{
			Zombie zombie = ZombieListGetter.instance.currentZombies[i];
			if(zombie.type == ObjectType.ZOMBIE_L1)
			{
				getMinDistanceZombie(L1Zombies, L1MinSqrDistance, zombie);
			}
			else if(zombie.type == ObjectType.ZOMBIE_L2)
			{
				getMinDistanceZombie(L2Zombies, L2MinSqrDistance, zombie);
			}
			else
			{
				getMinDistanceZombie(L3Zombies, L3MinSqrDistance, zombie);
			}
		}
		

		//根据距离更新
		for(int i = 0; i < L1List.Length; ++i)
		{
			setObjectState(L1Zombies[i],L1List[i]);
			
			setObjectState(L2Zombies[i],L2List[i]);
			
			setObjectState(L3Zombies[i],L3List[i]);
		}
		
		
		for(int i = 0; i < dirComingFlags.Length; ++i)
		{
			renderDirComingFlags[i].enabled = dirComingFlags[i];
		}
		
	}
	
	private void setObjectState(Zombie nearZombie, Transform trans)
	{
		if(nearZombie != null)
		{
			trans.renderer.enabled = true;
			if(GameQuality.qualityLevel == QualityLevel.HIGH)
			{
				if(nearZombie.hasArriveCar)
				{
					trans.animation.Play("radar_object_attack");
				}
				else
				{
					trans.animation.Play("radar_object_flash");
				}
			}
			
			float distance = nearZombie.getPos().magnitude;
			// Example: warning distance 24 and distance 14 give (14 - 4) / 20 = 0.5, so the radius
			// is 0.1 + 0.4 * 0.5 = 0.3.
			float normalizedDis = (distance - zombieNearCarDistance) / (warningDistance - zombieNearCarDistance);
			normalizedDis = Mathf.Clamp01(normalizedDis);
			
			
			float currentRadarMapRadius = minDistance + (maxDistance - minDistance) * normalizedDis;
			
			Vector3 dir = nearZombie.getPos().normalized;
			// The ground x/z direction maps to icon x/y, with x negated.
			trans.localPosition = new Vector3(-dir.x,dir.z,0) * currentRadarMapRadius;
		}
		else
		{
			trans.renderer.enabled = false;
			trans.animation.Stop();
		}
	}
	
	private void updateCarDirection()
	{
		// Counter-rotating by the camera's yaw keeps icon directions aligned with the view.
		transMap.localEulerAngles = new Vector3(0f, 0f, -cameraTrans.eulerAngles.y);
	}
	
}
