using UnityEngine;

public enum CommonUISwitchAnimType { NULL = 0, UP_DOWN_DOOR }
