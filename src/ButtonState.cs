using UnityEngine;

public enum ButtonState { Normal }
