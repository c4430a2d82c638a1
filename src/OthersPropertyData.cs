using UnityEngine;

public static class OthersPropertyData
{
    // Kinds in BonusType order: coins, health bags, hand grenades, landmines.
    private static OtherProperty careerH_bonusBoxProperty = new OtherProperty(0.6f,
        new float[] { 0.6f, 0.2f, 0.1f, 0.1f },
        new Vector2[] { new Vector2(20, 50), new Vector2(1, 1), new Vector2(1, 2), new Vector2(1, 2) });

    // One entry per endless stage; later stages give more often and more.
    private static OtherProperty[] h_bonusBoxPropertyList = {
        new OtherProperty(0.5f, new float[] { 0.7f, 0.1f, 0.1f, 0.1f },
            new Vector2[] { new Vector2(10, 30), new Vector2(1, 1), new Vector2(1, 1), new Vector2(1, 1) }),
        new OtherProperty(0.6f, new float[] { 0.6f, 0.2f, 0.1f, 0.1f },
            new Vector2[] { new Vector2(20, 50), new Vector2(1, 1), new Vector2(1, 2), new Vector2(1, 2) }),
        new OtherProperty(0.7f, new float[] { 0.5f, 0.2f, 0.15f, 0.15f },
            new Vector2[] { new Vector2(30, 80), new Vector2(1, 2), new Vector2(1, 3), new Vector2(1, 3) }) };

    public static OtherProperty getCareerH_bonusBoxProperty()
    {
        return careerH_bonusBoxProperty;
    }

    /// <summary>
    /// Stages past the last entry use the last one.
    /// </summary>
    public static OtherProperty getH_bonusBoxPropertyByIndex(int endlessStage)
    {
        return h_bonusBoxPropertyList[Mathf.Clamp(endlessStage, 0, h_bonusBoxPropertyList.Length - 1)];
    }
}
