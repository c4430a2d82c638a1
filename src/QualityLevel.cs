using UnityEngine;

public enum QualityLevel { HIGH }
