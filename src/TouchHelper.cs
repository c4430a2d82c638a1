using UnityEngine;

public class TouchHelper : MonoInstance<TouchHelper> { public bool isTouchLocked(int fingerId) { return false; } }
