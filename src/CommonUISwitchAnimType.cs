/// <summary>
/// NULL must stay 0: the other values minus one index UISwitcher.commonShowHideAnimList.
/// </summary>
public enum CommonUISwitchAnimType
{
    NULL = 0,
    UP_DOWN_DOOR
}
