using UnityEngine;

public enum ObjectType { ZOMBIE_L1 = 0, ZOMBIE_L2, ZOMBIE_L3, NONE }
