using UnityEngine;

/// <summary>
/// A pooled bullet; its CollisionDetection reports what it hit along the last physics step.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float damage = 10;

    /// <summary>
    /// The hit object takes the shot at the hit point, then the bullet goes back to its pool.
    /// </summary>
    public void onCollision(RaycastHit hit)
    {
        hit.collider.GetComponent<CollideObject>().onShoot(hit.point, damage);
        MonoInstance<FactoryController>.instance.recycle(ObjectType.BULLET, gameObject);
    }
}
