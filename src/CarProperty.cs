/// <summary>
/// Plain holder of a car's health and its warnigRange value, both floats.
/// </summary>
public class CarProperty
{
    public float health;
    public float warnigRange;
}
