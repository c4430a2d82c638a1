/*
 * Builds the highway scene in one pass between EngineHost.beginScene and endScene, so every object
 * is created inside that bracket. It adds the screens under the switcher, then the car with its
 * wheels and gun, the camera rig, the road and roadside parts, the bonus boxes, the pooled prefabs
 * and the zombie creator, and finally H_GameStateController. Later steps reuse earlier objects:
 * the creator takes the same boxes array the static field holds. Each call to build overwrites the
 * four static fields with the newly built objects.
 */
using UnityEngine;

/// <summary>
/// Builds the highway scene (scene 2) the way the scene file holds it: the screens, the car with its
/// gun on the "H_Car" layer, the following camera, the scrolling road, roadside and bonus boxes, the
/// pools, the zombie creator and collector, and H_GameStateController, which starts the run.
/// </summary>
public static class HighwayScene
{
    /// <summary>Objects no singleton leads to, kept for the host, which has no scene search.</summary>
    public static H_Road road;
    public static H_RepeatMoveObject roadside;
    public static H_BonusBox[] boxes;
    public static H_MovableObject billboard;

    /// <summary>
    /// EngineHost.beginScene must run before any object is created and endScene after the last one,
    /// so new objects go in between.
    /// </summary>
    public static void build()
    {
        EngineHost.beginScene();
        UISwitcher switcher = SceneCommon.addSwitcher();
        SceneCommon.addAudio();
        new GameObject("TutorialController").AddComponent<TutorialController>();
        new GameObject("H_TaskSystem").AddComponent<H_TaskSystem>();
        // Every screen is parented to the switcher's transform, because addScreen sets the new
        // object's parent to the transform it is given.
        Transform uiRoot = switcher.transform;
        SceneCommon.addScreen<UIPrepare>("UIPrepare", uiRoot);
        SceneCommon.addScreen<H_UIPlaying>("H_UIPlaying", uiRoot);
        SceneCommon.addScreen<UIPause>("UIPause", uiRoot);
        SceneCommon.addScreen<UISetting>("UISetting", uiRoot);
        // Only the screens marked here with isDialog are flagged as dialogs; the rest keep the
        // component's default.
        SceneCommon.addScreen<UISureDialog>("UISureDialog", uiRoot).isDialog = true;
        SceneCommon.addScreen<UIStore>("UIStore", uiRoot);
        SceneCommon.addScreen<UIItemStoreDialog>("UIItemStoreDialog", uiRoot).isDialog = true;
        SceneCommon.addScreen<UIGameComplete>("UIGameComplete", uiRoot);
        SceneCommon.addScreen<UIGameFailed>("UIGameFailed", uiRoot);
        SceneCommon.addScreen<UILottery>("UILottery", uiRoot);
        SceneCommon.addScreen<UILimitedTimeOfferDialog>("UILimitedTimeOfferDialog", uiRoot).isDialog = true;
        SceneCommon.addScreen<UIRateDialog>("UIRateDialog", uiRoot).isDialog = true;

        // The car: a kinematic body whose box is on the H_Car layer that boxes and zombies test for.
        GameObject carGo = new GameObject("H_Car");
        carGo.layer = LayerMask.NameToLayer("H_Car");
        carGo.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        // Trigger events in Unity need a Rigidbody on one side; the boxes and zombies carry only
        // trigger colliders, so this kinematic body, which forces do not move, lets their contacts
        // register.
        carGo.AddComponent<Rigidbody>().isKinematic = true;
        H_Car car = carGo.AddComponent<H_Car>();
        // Front wheels sit at z = +1.3 and back wheels at z = -1.3, each pair left (x = -1) then
        // right (x = +1), 0.4 up.
        car.forwardWheels = new Transform[] { SceneCommon.child("WheelFL", carGo.transform, new Vector3(-1, 0.4f, 1.3f)), SceneCommon.child("WheelFR", carGo.transform, new Vector3(1, 0.4f, 1.3f)) };
        car.backWheels = new Transform[] { SceneCommon.child("WheelBL", carGo.transform, new Vector3(-1, 0.4f, -1.3f)), SceneCommon.child("WheelBR", carGo.transform, new Vector3(1, 0.4f, -1.3f)) };

        // The gun turns on the holder above the car and fires pooled bullets from its own position.
        Transform weaponHolder = SceneCommon.child("WeaponHolder", carGo.transform, new Vector3(0, 1.6f, -0.5f));
        // The gun sits at the holder's origin, which is 1.6 above and 0.5 behind the car's origin.
        H_Gun gun = SceneCommon.child("H_Gun", weaponHolder, Vector3.zero).gameObject.AddComponent<H_Gun>();
        gun.weaponHolder = weaponHolder;
        // The muzzle is one unit ahead along the gun's local z, and the flash hangs on it, hidden
        // until shown.
        gun.muzzle = SceneCommon.child("Muzzle", gun.transform, new Vector3(0, 0, 1));
        gun.muzzleFlash = SceneCommon.child("MuzzleFlash", gun.muzzle, Vector3.zero);
        gun.muzzleFlash.gameObject.active = false;
        gun.recoilAnimHolder = gun.gameObject.AddComponent<Animation>();
        gun.recoilAnimHolder.engineAddClip("gun_recoil", 0.1f);
        GameObject bullet = new GameObject("H_Bullet");
        bullet.AddComponent<H_Bullet>();
        EngineHost.makeAsset(bullet);
        // All five entries are the same prefab, so any index picks the same bullet.
        gun.bulletPrefabList = new GameObject[] { bullet, bullet, bullet, bullet, bullet };

        // The camera sits on the holder that follows the car's x; it starts at the feature pose.
        Transform xMoveHolder = new GameObject("XMoveHolder").transform;
        // With the holder at the origin, the camera's world pose (0, 5, -9), pitched 20 degrees
        // down, is also its local pose after parenting.
        Camera cam = SceneCommon.addMainCamera(new Vector3(0, 5, -9));
        cam.transform.eulerAngles = new Vector3(20, 0, 0);
        cam.transform.parent = xMoveHolder;
        H_CameraController cameraCtrl = cam.gameObject.AddComponent<H_CameraController>();
        cameraCtrl.featureTrans = new GameObject("FeaturePose").transform;
        // Yaw 225 turns the forward axis to (-0.71, 0, -0.71), so from (4, 2, 6) the pose looks
        // back and left toward the car near the origin, tilted 10 degrees down.
        cameraCtrl.featureTrans.position = new Vector3(4, 2, 6);
        cameraCtrl.featureTrans.eulerAngles = new Vector3(10, 225, 0);
        cameraCtrl.xMoveHolder = xMoveHolder;
        cameraCtrl.curve = AnimationCurve.EaseInOut(0, 0, 1, 1);

        // Road parts back to front, partLong apart; the roadside repeats with decoration points.
        road = new GameObject("H_Road").AddComponent<H_Road>();
        road.partLong = 20;
        road.roadParts = new Transform[5];
        for (int i = 0; i < road.roadParts.Length; i++)
        {
            // Centres run -10 + 20 * i, so five parts sit at -10, 10, 30, 50 and 70, back to back
            // for partLong = 20.
            road.roadParts[i] = SceneCommon.child("RoadPart" + i, road.transform, new Vector3(0, 0, -10 + 20 * i));
            road.roadParts[i].gameObject.AddComponent<MeshRenderer>();
        }
        roadside = new GameObject("Roadside").AddComponent<H_RepeatMoveObject>();
        roadside.partLong = 30;
        roadside.parts = new Transform[4];
        SceneStaticView view = roadside.gameObject.AddComponent<SceneStaticView>();
        view.posList = new Transform[8];
        for (int i = 0; i < roadside.parts.Length; i++)
        {
            // Roadside centres run -15 + 30 * i: -15, 15, 45 and 75, matching partLong = 30.
            roadside.parts[i] = SceneCommon.child("RoadsidePart" + i, roadside.transform, new Vector3(0, 0, -15 + 30 * i));
            // Each part adds two posList points, left at index 2i (x = -7) and right at 2i + 1 (x
            // = +7), filling all 8 slots for 4 parts.
            view.posList[2 * i] = SceneCommon.child("DecoLeft", roadside.parts[i], new Vector3(-7, 0, 0));
            view.posList[2 * i + 1] = SceneCommon.child("DecoRight", roadside.parts[i], new Vector3(7, 0, 0));
        }
        view.prefab = new GameObject("Tree");
        view.prefab.AddComponent<MeshRenderer>();
        EngineHost.makeAsset(view.prefab);
        // With no parent the local position is the world position, so the billboard stands 8 to
        // the right and 90 ahead.
        billboard = SceneCommon.child("Billboard", null, new Vector3(8, 0, 90)).gameObject.AddComponent<H_MovableObject>();

        boxes = new H_BonusBox[2];
        for (int i = 0; i < boxes.Length; i++)
        {
            GameObject boxGo = new GameObject("H_BonusBox" + i);
            // Box 0 lands at (-2, 0.5, 60) and box 1 at (2, 0.5, 100): alternate lanes, 40 apart.
            boxGo.transform.position = new Vector3(i == 0 ? -2 : 2, 0.5f, 60 + 40 * i);
            boxGo.AddComponent<MeshRenderer>();
            boxGo.AddComponent<BoxCollider>().isTrigger = true;
            H_BonusBox box = boxes[i] = boxGo.AddComponent<H_BonusBox>();
            // The shadow sits 0.5 below the box centre, at ground height y = 0.
            box.ojShadow = SceneCommon.child("Shadow", boxGo.transform, new Vector3(0, -0.5f, 0)).gameObject;
            box.particleSmash = SceneCommon.child("Smash", boxGo.transform, Vector3.zero).gameObject.AddComponent<ParticleSystem>();
            // The smash effect neither starts by itself nor repeats; it plays once when triggered.
            box.particleSmash.playOnAwake = false;
            box.particleSmash.loop = false;
        }

        // Pools: the bonus hint flies to the HUD and recycles itself; road particles scroll back.
        FactoryController factory = new GameObject("FactoryController").AddComponent<FactoryController>();
        GameObject hintGo = new GameObject("UIBonusHint");
        UIBonusHint hint = hintGo.AddComponent<UIBonusHint>();
        hint.animationHolder = hintGo.AddComponent<Animation>();
        hint.animationHolder.engineAddClip("ui_bonus_add_alpha", 1f);
        hint.txtAdd = SceneCommon.child("txtAdd", hintGo.transform, Vector3.zero).gameObject.AddComponent<MyText>();
        hint.txtAdd.gameObject.AddComponent<GUIText>();
        hint.imgBonus = SceneCommon.child("imgBonus", hintGo.transform, Vector3.zero).gameObject.AddComponent<MyImage>();
        hint.imgBonus.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(-20, -20, 40, 40);
        hint.bonusTextures = new Texture[] { new Texture(), new Texture(), new Texture(), new Texture() };
        hint.recycler = hintGo.AddComponent<AutoRecycler>();
        hint.recycler.objectType = ObjectType.UI_BONUS_HINT;
        hint.curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        EngineHost.makeAsset(hintGo);
        GameObject particle = new GameObject("ShootLand");
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<H_ParticleObject>().objectType = ObjectType.PARTICLE_SHOOT_LAND;
        EngineHost.makeAsset(particle);
        // types and prefabs pair up by index: UI_BONUS_HINT with hintGo, PARTICLE_SHOOT_LAND with
        // particle, so both arrays must keep the same order and length.
        factory.types = new ObjectType[] { ObjectType.UI_BONUS_HINT, ObjectType.PARTICLE_SHOOT_LAND };
        factory.prefabs = new GameObject[] { hintGo, particle };

        new GameObject("H_Taximeter").AddComponent<H_Taximeter>();
        new GameObject("H_Collector").AddComponent<H_Collector>();
        H_ZombieCreator zombieCreator = new GameObject("H_ZombieCreator").AddComponent<H_ZombieCreator>();
        // The two zombie prefabs are built alike and differ only in isBonusZombie.
        zombieCreator.attackZombiePrefab = zombie("H_ZombieAttack", false);
        zombieCreator.bonusZombiePrefab = zombie("H_ZombieBonus", true);
        zombieCreator.bonusBoxes = boxes;

        H_GameStateController controller = new GameObject("H_GameStateController").AddComponent<H_GameStateController>();
        controller.ojFog = new GameObject("Fog");
        EngineHost.endScene();
    }

    /// <summary>
    /// A zombie prefab is just a trigger box with its H_Zombie flag, made an asset before it is
    /// returned.
    /// </summary>
    static GameObject zombie(string name, bool isBonus)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<H_Zombie>().isBonusZombie = isBonus;
        EngineHost.makeAsset(go);
        return go;
    }
}
