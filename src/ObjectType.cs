/// <summary>
/// Zombie kinds and the pool keys of FactoryController. ZOMBIE_L1 must stay 0.
/// </summary>
public enum ObjectType
{
    ZOMBIE_L1 = 0,
    ZOMBIE_L2,
    ZOMBIE_L3,
    NONE,
    PARTICLE_SHOOT_LAND,
    BULLET,
    UI_BONUS_HINT
}
