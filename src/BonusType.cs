using UnityEngine;

public enum BonusType { }
