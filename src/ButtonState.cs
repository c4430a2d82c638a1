/// <summary>
/// Names whether a button is in its normal state or pressed.
/// </summary>
public enum ButtonState
{
    Normal,
    Pressed
}
