using UnityEngine;

public class ZombiePathHelper { public Vector3 getEndPos() { return Vector3.zero; } }   // class name is a placeholder
