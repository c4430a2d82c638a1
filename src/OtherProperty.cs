using UnityEngine;

public class OtherProperty { public float probabilityBonus; public float[] bonusWeightList; public Vector2[] bonusCountRangeList; }
