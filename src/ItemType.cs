/*
 * Names the item kinds; HEALTH_BAG is the enum's only value.
 */
using UnityEngine;

public enum ItemType { HEALTH_BAG }
