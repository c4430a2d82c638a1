/*
 * Drives the highway turret. Start builds a pool of 20 bullets from the prefab chosen by
 * GameController.gunType and may load weapon stats from the data store. startShoot begins a burst;
 * each Update then turns the weapon holder toward the target zombie and fires once it is within 3
 * degrees horizontally and more than property_rate seconds have passed since the last shot. Each
 * shot takes the next pooled bullet in turn, parents it to the zombie and asks H_Collector's
 * useCollect, whose true result ends the burst.
 */
using UnityEngine;

public class H_Gun : MonoInstance<H_Gun>
{
    /// <summary>
    /// 弹匣大小
    /// </summary>
    public int magazineSize;

    public H_Bullet[] bullets;
    /// <summary>
    /// Next pool slot to use; it wraps by modulo, so after slot 19 comes slot 0.
    /// </summary>
    public int bulletIndex;
    public Transform muzzle;
    public Transform weaponHolder;

    public bool isShooting;

    /// <summary>
    /// Seconds accumulated during a burst since the last shot; it is reset to 0 on each shot.
    /// </summary>
    public float timeFlag;
    /// <summary>
    /// 当前瞄准的僵尸对象
    /// </summary>
    public H_Zombie currentZombie;
    /// <summary>
    /// 枪口闪光特效
    /// </summary>
    public Transform muzzleFlash;
    /// <summary>
    /// Seconds the current muzzle flash has been visible; the flash hides after 0.2.
    /// </summary>
    public float muzzleTimeFlag;
    public bool isMuzzleShowing;
    /// <summary>
    /// 枪支现在的旋转速度
    /// </summary>
    public float rotateSpeed = 90;
    /// <summary>
    /// 枪支后退动画控制节点
    /// </summary>
    public Animation recoilAnimHolder;
    /// <summary>
    /// 不同的枪对应的子弹预设件
    /// </summary>
    public GameObject[] bulletPrefabList;
    /// <summary>
    /// 当前id对应的子弹预设件
    /// </summary>
    public GameObject bulletPrefab;
    public int property_damage = 1;
    /// <summary>
    /// Minimum seconds between shots; the default of 0.2 allows about five shots per second.
    /// </summary>
    public float property_rate = 0.2f;
    public int property_magazineSize = 20;
    // Use this for initialization

    void Start()
    {
        bulletPrefab = bulletPrefabList[GameController.gunType];
        // The pool size is fixed at 20 whatever the magazine size is; shots reuse slots
        // round-robin.
        int bulletCount = 20;
        bullets = new H_Bullet[bulletCount];
        for (int i = 0; i < bulletCount; i++)
        {
            GameObject bulletObject = Instantiate(bulletPrefab) as GameObject;
            bulletObject.transform.parent = transform;
            bulletObject.transform.localPosition = Vector3.zero;
            bulletObject.SetActiveRecursively(false);
            bullets[i] = bulletObject.GetComponent<H_Bullet>();
        }
        if (GameController.isPropertyGetFromDataStore)
        {
            WeaponProperty property = GameController.getCurrentGunProperty();
            // Damage and magazine size are rounded to whole numbers, so 19.6 becomes 20.
            property_damage = Mathf.RoundToInt(property.damage);
            property_rate = property.rate;
            property_magazineSize = Mathf.RoundToInt(property.magazineSize);
        }
    }
    /// <summary>
    /// 开始射击
    /// </summary>
    /// <returns><c>true</c>, if shoot was started, <c>false</c> otherwise.</returns>
    public bool startShoot()
    {
        // A click during a burst is refused, so the magazine is not refilled and the target is not
        // reset mid-burst.
        if (isShooting)
        {
            return false;
        }
        magazineSize = property_magazineSize;
        currentZombie = getTagetZombie();
        isShooting = true;
        MonoInstance<H_TaskSystem>.instance.onShoot();
        MonoInstance<AudioController>.instance.play(AudioType.RELOAD);
        return true;
    }
    public void reset()
    {
        foreach (var item in bullets)
        {
            item.gameObject.SetActiveRecursively(false);
            item.transform.parent = transform.parent;
        }
        isMuzzleShowing = false;
        muzzleFlash.gameObject.active = false;
        currentZombie = null;
        weaponHolder.localRotation = Quaternion.identity;
        magazineSize = 0;
        isShooting = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The flash flickers with a random scale of 0.5 to 1.5 and a random spin of 0 to 90
        // degrees for 0.2 seconds; near-zero timeScale, as in pause, freezes it.
        if (isMuzzleShowing && Time.timeScale > 0.01f)
        {
            muzzleTimeFlag += Time.deltaTime;
            if (muzzleTimeFlag < 0.2f)
            {
                muzzleFlash.localScale = Vector3.one * Random.Range(0.5f, 1.5f);
                muzzleFlash.localEulerAngles = new Vector3(0, 0,
                Random.Range(0, 90f));
            }
            else
            {
                isMuzzleShowing = false;
                muzzleFlash.gameObject.active = false;
            }

        }
        // Once the car has arrived or died, aiming and firing stop, even mid-burst.
        if (MonoInstance<H_Car>.instance.hasArrived || MonoInstance<H_Car>.instance.hasDie)
        {
            return;
        }
        if (!isShooting)
        {
            return;
        }
        timeFlag += Time.deltaTime;
        if (currentZombie != null)
        {
            Quaternion targetRotation = Quaternion.LookRotation(
              currentZombie.transform.position
               - weaponHolder.position);
            // The holder turns toward the target at a Lerp factor of three times the frame time,
            // then its pitch and roll are zeroed so it only turns in yaw.
            weaponHolder.rotation = Quaternion.Lerp(weaponHolder.rotation, targetRotation, Time.deltaTime * 3);
            weaponHolder.transform.localEulerAngles = new Vector3(0, weaponHolder.transform.localEulerAngles.y, 0);

            Vector3 diff = currentZombie.transform.position
                - weaponHolder.position;
            // Only the horizontal x and z angle is compared, so a height difference never blocks a
            // shot.
            if (Vector2.Angle(new Vector2(weaponHolder.forward.x, weaponHolder.forward.z),
                new Vector2(diff.x, diff.z)) < 3f
                && timeFlag > property_rate)
            {
                timeFlag = 0;
                shoot(currentZombie);
            }

            // The target is dropped once it dies or falls to z below 50, the near edge of the
            // targeting window.
            if (currentZombie.hasDie || currentZombie.transform.position.z < 50)
            {
                currentZombie = getTagetZombie();
            }
        }
        else
        {
            currentZombie = getTagetZombie();
        }
    }
    /// <summary>
    /// 获取瞄准射击的僵尸目标
    /// </summary>
    /// <returns>The taget zombie.</returns>
    public H_Zombie getTagetZombie()
    {
        H_Zombie zombie = null;
        // The nearest zombie by z wins: attack zombies at z 60 and 70 give 60, and one at 80 is
        // outside the 50 to 75 window.
        float minDistance = 1000;
        foreach (var item in MonoInstance<H_ZombieCreator>.instance.usingAttackZombieList)
        {
            if (item.hasDie)
                continue;
            if (item.transform.position.z <= 50)
                continue;
            if (item.transform.position.z >= 75)
                continue;
            if (item.transform.position.z < minDistance)
            {
                zombie = item;
                minDistance = item.transform.position.z;
            }
        }
        // Bonus zombies are considered only when no attack zombie qualified, with a wider window
        // of z from 50 to 100.
        if (zombie == null)
        {
            minDistance = 1000;
            foreach (var item in MonoInstance<H_ZombieCreator>.instance.usingBonusZombieList)
            {
                if (item.hasDie)
                    continue;
                if (item.transform.position.z <= 50)
                    continue;
                if (item.transform.position.z >= 100)
                    continue;
                if (item.transform.position.z < minDistance)
                {
                    zombie = item;
                    minDistance = item.transform.position.z;
                }
            }
        }
        return zombie;
    }
    /// <summary>
    /// 向僵尸发射子弹
    /// </summary>
    /// <param name="zombie">Zombie.</param>
    public void shoot(H_Zombie zombie)
    {
        if (zombie == null)
            return;
        muzzleFlash.gameObject.active = true;
        muzzleTimeFlag = 0;
        isMuzzleShowing = true;
        // The index advances before the null check, so an empty slot is skipped on the next shot.
        H_Bullet bullet = bullets[bulletIndex];
        bulletIndex = (bulletIndex + 1) % bullets.Length;
        if (bullet == null)
        {
            return;
        }
        bullet.transform.position = transform.position;
        if (zombie != null)
        {
            // The bullet is parented to the zombie so it follows the moving target.
            bullet.transform.parent = zombie.transform;
        }
        bullet.gameObject.SetActiveRecursively(true);

        bullet.shoot(zombie);
        magazineSize--;
        // Each shot asks the collector for one magazine's share, 1/20 = 0.05 with a magazine of
        // 20, and the burst ends when useCollect returns true.
        if (MonoInstance<H_Collector>.instance.useCollect(1f / property_magazineSize))
        {
            isShooting = false;
        }
        MonoInstance<AudioController>.instance.play(AudioType.GUN_FIRE);
        recoilAnimHolder.Play();
    }

    public void recycleBullet(H_Bullet bullet)
    {
        bullet.gameObject.SetActiveRecursively(false);
        // The bullet is detached from the zombie by moving it under the gun's parent and
        // deactivating it.
        bullet.transform.parent = transform.parent;
    }
}
