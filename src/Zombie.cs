using UnityEngine;

/// <summary>
/// A gunner zombie, the root its collider parts pass their hits to. It walks its path from its
/// creator to the car, then attacks the car at intervals. Every damage hook lowers its health; at
/// zero it dies once: it leaves the zombie list, raises the die event and goes back to its pool.
/// </summary>
public class Zombie : CollideObject
{
    public ObjectType type;
    public ZombieCreator creator;
    public ZombiePathHelper pathHelper;
    public bool hasArriveCar, hasWarning, isBonusZombie, hasDie;

    /// <summary>
    /// Full health of level 1, 2 and 3 zombies, by type.
    /// </summary>
    public float[] property_healthList = { 30, 80, 200 };
    public float health;
    public float walkSpeed = 2;
    public float property_damage = 5;
    /// <summary>
    /// One model per sub-kind; show turns on the drawn one.
    /// </summary>
    public GameObject[] subKindModels;

    Regulator attackRegulator = new Regulator(1f);

    /// <summary>
    /// Called by its creator once the pool has placed it at the creator.
    /// </summary>
    public void show(ZombieCreator _creator, int subKind)
    {
        creator = _creator;
        pathHelper = new ZombiePathHelper(getPos());
        health = property_healthList[(int)type];
        hasArriveCar = false;
        hasWarning = false;
        hasDie = false;
        attackRegulator.reset();
        for (int i = 0; i < subKindModels.Length; i++)
        {
            subKindModels[i].SetActiveRecursively(i == subKind);
        }
        MonoInstance<ZombieListGetter>.instance.currentZombies.Add(this);
    }

    /// <summary>
    /// Position relative to the car.
    /// </summary>
    public Vector3 getPos()
    {
        return transform.position - MonoInstance<Car>.instance.transform.position;
    }

    void Update()
    {
        if (MonoInstance<GameStateController>.instance.isPauseGame || MonoInstance<GameStateController>.instance.hasOver)
        {
            return;
        }
        if (!hasArriveCar)
        {
            Vector3 pos = pathHelper.getNextPos(getPos(), walkSpeed * Time.deltaTime);
            transform.position = MonoInstance<Car>.instance.transform.position + pos;
            hasArriveCar = pos == pathHelper.getEndPos();
        }
        else if (attackRegulator.isReady(Time.deltaTime))
        {
            MonoInstance<Car>.instance.onAttacked(property_damage);
            MonoInstance<CameraController>.instance.shakeDamaged();
        }
    }

    public override void onShoot(Vector3 point, float damage)
    {
        onDamage(damage, ZombieDieType.SHOOT);
    }

    public override void onExplosion(Vector3 velocity, float damage)
    {
        onDamage(damage, ZombieDieType.EXPLOSION);
    }

    public override void onFlameBurn(float damage)
    {
        onDamage(damage, ZombieDieType.FLAME_BURN);
    }

    public override void onElectricityShock(float damage, float dizzyTime)
    {
        onDamage(damage, ZombieDieType.ELECTRICITY_SHOCK);
    }

    public override void onLaserHit(float damage)
    {
        onDamage(damage, ZombieDieType.LASER_HIT);
    }

    public override void onShockWaveHit(float damage, float controlTime)
    {
        onDamage(damage, ZombieDieType.SHOCK_WAVE);
    }

    void onDamage(float damage, ZombieDieType _dieType)
    {
        // Hits still on their way to a dead zombie do nothing, so it dies once.
        if (hasDie)
        {
            return;
        }
        health -= damage;
        if (health > 0)
        {
            return;
        }
        hasDie = true;
        dieType = _dieType;
        MonoInstance<ZombieListGetter>.instance.currentZombies.Remove(this);
        EventManager.onZombieDie(this);
        MonoInstance<FactoryController>.instance.recycle(type, gameObject);
    }
}
