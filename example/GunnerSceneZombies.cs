using UnityEngine;

/// <summary>
/// The gunner scene's zombie side: a creator on each side of the car, the wave hint, the pools
/// (zombies of three levels with two sub-kind models each, bullets, impact particles), the ground
/// as static scenery, the attack range disc, and the gun and the rocket.
/// </summary>
public static class GunnerSceneZombies
{
    public const float creatorDistance = 30;

    public static void build(ZombieWave wave)
    {
        // Direction d faces the car from yaw d * 90: forward is +z, right +x.
        wave.creatorList = new ZombieCreator[4];
        for (int d = 0; d < 4; d++)
        {
            ZombieCreator creator = new GameObject("ZombieCreator" + d).AddComponent<ZombieCreator>();
            creator.toCarDirection = (CarDirection)d;
            creator.transform.position = Quaternion.Euler(0, d * 90, 0) * Vector3.forward * creatorDistance;
            wave.creatorList[d] = creator;
        }

        InfoHintController hint = new GameObject("InfoHintController").AddComponent<InfoHintController>();
        hint.txtHint = new GameObject("txtHint").AddComponent<GUIText>();
        hint.txtHint.transform.parent = hint.transform;
        hint.txtHint.transform.localPosition = new Vector3(0.5f, 0.7f, 0);
        hint.txtHint.gameObject.active = false;

        FactoryController factory = new GameObject("FactoryController").AddComponent<FactoryController>();
        GameObject bullet = new GameObject("Bullet");
        bullet.AddComponent<Rigidbody>().useGravity = false;
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<CollisionDetection>().layerMask = Physics.DefaultRaycastLayers;
        // A bullet that meets nothing goes back to its pool after a second.
        bullet.AddComponent<AutoRecycler>().objectType = ObjectType.BULLET;
        EngineHost.makeAsset(bullet);
        GameObject particle = new GameObject("ShootLand");
        particle.AddComponent<ParticleSystem>().loop = false;
        particle.AddComponent<AutoRecycler>().objectType = ObjectType.PARTICLE_SHOOT_LAND;
        EngineHost.makeAsset(particle);
        factory.types = new ObjectType[] { ObjectType.ZOMBIE_L1, ObjectType.ZOMBIE_L2, ObjectType.ZOMBIE_L3, ObjectType.BULLET, ObjectType.PARTICLE_SHOOT_LAND };
        factory.prefabs = new GameObject[] { zombie(ObjectType.ZOMBIE_L1), zombie(ObjectType.ZOMBIE_L2), zombie(ObjectType.ZOMBIE_L3), bullet, particle };

        GameObject ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        CollideObject groundObject = ground.AddComponent<CollideObject>();
        groundObject.isStaticScene = true;
        groundObject.particleType = ObjectType.PARTICLE_SHOOT_LAND;
        groundObject.childColliders = new CollideObject[0];

        GameObject range = new GameObject("AttackRange");
        range.AddComponent<MeshRenderer>().enabled = false;
        range.AddComponent<AttackRange>();

        new GameObject("Gun").AddComponent<Gun>();
        Rocket rocket = new GameObject("Rocket").AddComponent<Rocket>();
        rocket.rocket = SceneCommon.child("RocketModel", rocket.transform, Vector3.zero);
        rocket.rocket.gameObject.AddComponent<MeshRenderer>();
    }

    /// <summary>
    /// A zombie prefab: the root takes the hits its body and head colliders pass up.
    /// </summary>
    static GameObject zombie(ObjectType type)
    {
        GameObject go = new GameObject("Zombie_" + type);
        Zombie zombie = go.AddComponent<Zombie>();
        zombie.type = type;
        zombie.childColliders = new CollideObject[] { part("Body", go.transform, 0.9f, new Vector3(0.8f, 1.2f, 0.5f)), part("Head", go.transform, 1.75f, new Vector3(0.4f, 0.4f, 0.4f)) };
        zombie.subKindModels = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            zombie.subKindModels[i] = new GameObject("Model" + i);
            zombie.subKindModels[i].transform.parent = go.transform;
            zombie.subKindModels[i].AddComponent<MeshRenderer>();
        }
        EngineHost.makeAsset(go);
        return go;
    }

    static CollideObject part(string name, Transform root, float y, Vector3 size)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = root;
        go.transform.localPosition = new Vector3(0, y, 0);
        go.AddComponent<BoxCollider>().size = size;
        CollideObject part = go.AddComponent<CollideObject>();
        part.parent = root.GetComponent<Zombie>();
        part.childColliders = new CollideObject[0];
        return part;
    }
}
