/*
 * Receives hits on the pieces of an object. A piece with a parent passes each damage call up the
 * chain to the root, whose subclasses can override these virtual handlers. A parentless
 * static-scene piece spawns its particle type where it was shot. The shoot-land sound plays at
 * every level of the chain that runs the base onShoot. Enabling and disabling colliders spreads
 * down through childColliders.
 */
using UnityEngine;

public class CollideObject : ObjectBase {
	
	public CollideObject parent = null;
	public CollideObject[] childColliders;
	
	public ObjectType particleType = ObjectType.NONE;
	
	public bool isStaticScene = false;
	
	public ZombieDieType dieType;


    public virtual void onShoot(Vector3 point, float damage)
    {
        // Forwarding happens before the sound, and the parent's own onShoot plays it as well.
        if (parent != null) 
		{
			parent.onShoot(point, damage);
		}
		else if (isStaticScene)
		{
            MonoInstance<FactoryController>.instance.create(particleType, point);
		}

        MonoInstance<AudioController>.instance.play(AudioType.SHOOT_LAND);

       
    }

    public virtual void onExplosion(Vector3 velocity, float damage)
	{
		if (parent != null)
		{
			parent.onExplosion(velocity, damage);
		}
	}
	
	public virtual void onFlameBurn(float damage)
	{
        if (parent != null)
        {
            parent.onFlameBurn(damage);
        }
    }
	
	public virtual void onElectricityShock(float damage, float dizzyTime)
	{
		if (parent != null)
		{
			parent.onElectricityShock(damage, dizzyTime);
		}
	}

    public virtual void onLaserHit(float damage)
    {
        if (parent != null)
        {
            parent.onLaserHit(damage);
        }
    }

    public virtual void onShockWaveHit(float damage, float controlTime)
    {
        if (parent != null)
        {
            parent.onShockWaveHit(damage, controlTime);
        }
    }
	
	public virtual void disableCollider()
    {
        if (collider != null)
        {
            collider.enabled = false;
        }

        // Recurses into each child, so childColliders must be set, even if empty.
        for (int i = 0; i < childColliders.Length; i++)
        {
            childColliders[i].disableCollider();
        }

    }
	
	public virtual void enableCollider()
    {
        if (collider != null)
        {
            collider.enabled = true;
        }

        for (int i = 0; i < childColliders.Length; i++)
        {
            childColliders[i].enableCollider();
        }
    }
	
	/// <summary>
	/// Children report the root's centre. A root without its own collider averages its children's
	/// colliders.
	/// </summary>
	public virtual Vector3 getCenter()
	{
        if (parent != null)
        {
            return parent.getCenter();
        }

        if (collider != null)
        {
            return collider.bounds.center;
        }

        Vector3 center = Vector3.zero;
        int count = 0;
        for(int i = 0; i < childColliders.Length; i++)
		{
            if (childColliders[i].collider != null)
            {
                center += childColliders[i].collider.bounds.center;
                count++;
            }
		}
	
		// Mathf.Max keeps the division valid when no child has a collider, giving the zero vector;
		// two children centred at (0,0,0) and (2,0,0) give (1,0,0).
		return center / Mathf.Max(count, 1);
	}
}
