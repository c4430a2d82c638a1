/// <summary>
/// How a zombie was killed: the damage hook that took its last health.
/// </summary>
public enum ZombieDieType
{
    SHOOT,
    EXPLOSION,
    FLAME_BURN,
    ELECTRICITY_SHOCK,
    LASER_HIT,
    SHOCK_WAVE
}
