using UnityEngine;

public class CarProperty { public float health, warnigRange; }
