using UnityEngine;

public static class PropertyData { public static CarProperty getAllCarProperty(int carType, int[] levels) { return null; } }
