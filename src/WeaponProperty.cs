using UnityEngine;

public class WeaponProperty { public float damage, rate, magazineSize, amounts, damgeRadius, attackRange, accuracy, controlTime; }
