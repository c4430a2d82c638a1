using UnityEngine;

/// <summary>
/// Bonus-box settings: the chance of a bonus, then a weight and a (min, max) count for each
/// BonusType, in the enum's order.
/// </summary>
public class OtherProperty
{
    public float probabilityBonus;
    public float[] bonusWeightList;
    public Vector2[] bonusCountRangeList;

    public OtherProperty(float probabilityBonus, float[] bonusWeightList, Vector2[] bonusCountRangeList)
    {
        this.probabilityBonus = probabilityBonus;
        this.bonusWeightList = bonusWeightList;
        this.bonusCountRangeList = bonusCountRangeList;
    }
}
