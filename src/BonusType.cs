using UnityEngine;

/// <summary>
/// The run's four pickups; the order is the index into UIBonusHint.bonusTextures.
/// </summary>
public enum BonusType { MONEY, HEALTH_BAG, HAND_GRENADE, LANDMINE }
