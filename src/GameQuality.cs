using UnityEngine;

public static class GameQuality { public static QualityLevel qualityLevel; }
