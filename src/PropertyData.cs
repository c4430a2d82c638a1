public static class PropertyData
{
    // Per car at level 0.
    private static float[] carHealthList = { 100, 130, 160, 200, 250 };
    private static float[] carWarnigRangeList = { 5, 5.5f, 6, 6.5f, 7 };

    /// <summary>
    /// levels is the car's row of GameController.carLevelList: Durability adds 20% health per
    /// level, Alerter one unit of warning range per level.
    /// </summary>
    public static CarProperty getAllCarProperty(int carType, int[] levels)
    {
        CarProperty property = new CarProperty();
        property.health = carHealthList[carType] * (1f + 0.2f * levels[0]);
        property.warnigRange = carWarnigRangeList[carType] + levels[2];
        return property;
    }
}
