using UnityEngine;

/// <summary>
/// A highway zombie: scrolls toward the car with the road at the car's speed minus its own. Shot to
/// death it counts as a kill, and a bonus zombie pays coins to the run; an attack zombie that
/// reaches the car damages it once.
/// </summary>
public class H_Zombie : H_MovableObject
{
    public bool isBonusZombie;
    public bool hasDie;
    public bool hasArriveCar;
    public float property_health = 30;
    public float health;
    public float property_damage = 20;
    public int bonusMoney = 20;

    public void show(Vector3 pos)
    {
        transform.position = pos;
        health = property_health;
        hasDie = false;
        hasArriveCar = false;
        // Only the root is switched on: bullets left under it from its last life stay off.
        gameObject.active = true;
    }

    public void onShoot(int damage)
    {
        // A bullet still flying to a dead zombie does nothing, so it dies and pays once.
        if (hasDie)
            return;
        health -= damage;
        if (health <= 0)
        {
            hasDie = true;
            MonoInstance<H_Collector>.instance.totalKilledZombieCount++;
            if (isBonusZombie)
            {
                H_GameStateController.instance.moneyAdd += bonusMoney;
                MonoInstance<AudioController>.instance.play(AudioType.GET_MONEY);
            }
            MonoInstance<H_ZombieCreator>.instance.recycle(this);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("H_Car"))
            return;
        if (isBonusZombie || hasDie || hasArriveCar)
            return;
        hasArriveCar = true;
        MonoInstance<H_Car>.instance.onAttacked(property_damage);
    }

    public override void onMoveOver()
    {
        MonoInstance<H_ZombieCreator>.instance.recycle(this);
    }
}
