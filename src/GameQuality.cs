/// <summary>
/// Holds one game-wide quality level, which starts at QualityLevel.HIGH.
/// </summary>
public static class GameQuality
{
    public static QualityLevel qualityLevel = QualityLevel.HIGH;
}
