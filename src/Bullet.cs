using UnityEngine;

public class Bullet : MonoBehaviour { public void onCollision(RaycastHit hit) { } }
