using UnityEngine;

public enum ZombieDieType { }
