using UnityEngine;

/// <summary>
/// The gunner's gun: while the HUD's fire button is held it fires pooled bullets from the camera
/// along the view at its rate. The magazine empties shot by shot and reloads from the ammo.
/// </summary>
public class Gun : MonoInstance<Gun>
{
    public float bulletSpeed = 150;
    /// <summary>
    /// Default stats, replaced from the data store in Start when that flag is set.
    /// </summary>
    public int property_damage = 10;
    public float property_rate = 0.2f;
    public int property_magazineSize = 20;
    public int property_amounts = 200;
    /// <summary>
    /// Bullets left in the magazine, and in the ammo outside it.
    /// </summary>
    public int magazineSize;
    public int amounts;
    public float timeFlag;

    void Start()
    {
        if (GameController.isPropertyGetFromDataStore)
        {
            WeaponProperty property = GameController.getCurrentGunProperty();
            property_damage = Mathf.RoundToInt(property.damage);
            property_rate = property.rate;
            property_magazineSize = Mathf.RoundToInt(property.magazineSize);
            property_amounts = Mathf.RoundToInt(property.amounts);
        }
        amounts = property_amounts;
        reload();
    }

    void Update()
    {
        UIPlaying.instance.uiGetter.txtGunAmmo.text = magazineSize + "/" + amounts;
        timeFlag += Time.deltaTime;
        // One shot per rate interval while the button is held, only while the game runs and a
        // bullet is left.
        if (!UIPlaying.instance.uiGetter.btFire.isPressed || timeFlag <= property_rate || magazineSize == 0
            || MonoInstance<GameStateController>.instance.isPauseGame || MonoInstance<GameStateController>.instance.hasOver)
        {
            return;
        }
        timeFlag = 0;
        shoot();
    }

    /// <summary>
    /// A pooled bullet leaves the camera along the view; the camera shakes and kicks up.
    /// </summary>
    void shoot()
    {
        Transform view = MonoInstance<CameraController>.instance.transform;
        GameObject bullet = MonoInstance<FactoryController>.instance.create(ObjectType.BULLET, view.position);
        bullet.GetComponent<Bullet>().damage = property_damage;
        // Reused from its last flight, the bullet must not count the jump back as a pass.
        bullet.GetComponent<CollisionDetection>().reset();
        bullet.rigidbody.velocity = view.forward * bulletSpeed;
        MonoInstance<CameraController>.instance.shake();
        MonoInstance<CameraController>.instance.simulateBacklash();
        MonoInstance<AudioController>.instance.play(AudioType.GUN_FIRE);
        magazineSize--;
        if (magazineSize == 0 && amounts > 0)
        {
            reload();
            MonoInstance<AudioController>.instance.play(AudioType.RELOAD);
        }
    }

    void reload()
    {
        magazineSize = Mathf.Min(property_magazineSize, amounts);
        amounts -= magazineSize;
    }
}
