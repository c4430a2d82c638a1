/// <summary>
/// Global on purpose: it shadows UnityEngine.QualityLevel for the scripts.
/// </summary>
public enum QualityLevel
{
    LOW,
    MEDIUM,
    HIGH
}
