using UnityEngine;

public class MyJoyStick : MonoBehaviour { public bool isInActiveState; public Vector2 position; }
