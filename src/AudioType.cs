/// <summary>
/// Global on purpose: it shadows UnityEngine.AudioType for the scripts.
/// </summary>
public enum AudioType
{
    CAR_BRAKE,
    SHOOT_LAND,
    BOX_SMASH,
    GAME_PAUSE_RESUME,
    RELOAD,
    GUN_FIRE,
    SWITCH_CAR,
    SWITCH_WEAPON,
    GET_MONEY,
    UPGRADE,
    IRON_GATE,
    ZOMBIE_WAVE_COMING
}
