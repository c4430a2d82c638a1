/// <summary>
/// A weapon's stats; a property the weapon lacks stays 0. rate is the seconds between shots.
/// </summary>
public class WeaponProperty
{
    public float damage;
    public float rate;
    public float magazineSize;
    public float amounts;
    public float damgeRadius;
    public float attackRange;
    public float accuracy;
    public float controlTime;

    public override string ToString()
    {
        return "damage:" + damage + " rate:" + rate + " magazineSize:" + magazineSize + " amounts:" + amounts
            + " damgeRadius:" + damgeRadius + " attackRange:" + attackRange + " accuracy:" + accuracy + " controlTime:" + controlTime;
    }
}
