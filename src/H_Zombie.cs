using UnityEngine;

public class H_Zombie : MonoBehaviour { public bool hasDie; public void onShoot(int damage) { } }
