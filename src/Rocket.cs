using UnityEngine;

/// <summary>
/// The gunner's rocket: while the HUD's rocket button is held the attack range shows; on release a
/// rocket leaves the camera along the view and explodes on the first thing it meets within that
/// range, hurting every zombie within the damage radius. One rocket flies at a time.
/// </summary>
public class Rocket : MonoInstance<Rocket>
{
    public float speed = 60;
    /// <summary>
    /// The flying rocket, hidden until it is fired.
    /// </summary>
    public Transform rocket;
    /// <summary>
    /// Default stats, replaced from the data store in Start when that flag is set.
    /// </summary>
    public int property_damage = 100;
    public float property_damgeRadius = 3;
    public float property_attackRange = 40;
    public int property_amounts = 10;
    public int amounts;
    public bool isAiming, isFlying;
    float flyDistance;

    void Start()
    {
        if (GameController.isPropertyGetFromDataStore)
        {
            WeaponProperty property = GameController.getRocketProperty(GameController.rocketType);
            property_damage = Mathf.RoundToInt(property.damage);
            property_damgeRadius = property.damgeRadius;
            property_attackRange = property.attackRange;
            property_amounts = Mathf.RoundToInt(property.amounts);
        }
        amounts = property_amounts;
        rocket.gameObject.active = false;
    }

    void Update()
    {
        UIPlaying.instance.uiGetter.txtRocketAmmo.text = amounts.ToString();
        if (isFlying)
        {
            fly();
        }
        GameStateController state = MonoInstance<GameStateController>.instance;
        bool isPressed = UIPlaying.instance.uiGetter.btRocket.isPressed;
        if (isPressed && !isAiming && !isFlying && amounts > 0 && !state.isPauseGame && !state.hasOver)
        {
            isAiming = true;
            MonoInstance<AttackRange>.instance.show(property_attackRange);
        }
        else if (!isPressed && isAiming)
        {
            isAiming = false;
            MonoInstance<AttackRange>.instance.hide();
            launch();
        }
    }

    void launch()
    {
        amounts--;
        Transform view = MonoInstance<CameraController>.instance.transform;
        rocket.position = view.position;
        rocket.rotation = view.rotation;
        rocket.gameObject.active = true;
        flyDistance = 0;
        isFlying = true;
        MonoInstance<CameraController>.instance.rocketEmitShake();
    }

    /// <summary>
    /// Casts along this frame's step: a hit explodes there; past the attack range the rocket is gone.
    /// </summary>
    void fly()
    {
        float step = Mathf.Min(speed * Time.deltaTime, property_attackRange - flyDistance);
        RaycastHit hit;
        if (Physics.Raycast(rocket.position, rocket.forward, out hit, step))
        {
            explode(hit.point);
            return;
        }
        rocket.position += rocket.forward * step;
        flyDistance += step;
        if (flyDistance >= property_attackRange)
        {
            isFlying = false;
            rocket.gameObject.active = false;
        }
    }

    /// <summary>
    /// A blast in the far half of the range shakes the camera less.
    /// </summary>
    void explode(Vector3 point)
    {
        isFlying = false;
        rocket.gameObject.active = false;
        foreach (Zombie zombie in MonoInstance<ZombieListGetter>.instance.currentZombies.ToArray())
        {
            Vector3 diff = zombie.getCenter() - point;
            if (diff.magnitude <= property_damgeRadius)
            {
                zombie.onExplosion(diff.normalized, property_damage);
            }
        }
        MonoInstance<CameraController>.instance.shakeExplode(flyDistance > property_attackRange / 2);
    }
}
