/*
 * When it passes bottom, the object goes back to the factory pool by objectType instead of being
 * deactivated.
 */
using UnityEngine;

public class H_ParticleObject : H_MovableObject
{

    public ObjectType objectType;
    public override void onMoveOver()
    {
        MonoInstance<FactoryController>.instance.recycle(objectType, gameObject);
    }
}
