using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the gunner scene's objects the way the scene file holds them: the drive-in (CarIn with
/// the car holder, the weapon holder, the fade and the main camera riding on it), the camera rig,
/// the car, the radar and warning views, and the screens.
/// </summary>
public static class GunnerScene
{
    public static void build()
    {
        EngineHost.beginScene();
        UISwitcher switcher = SceneCommon.addSwitcher();
        SceneCommon.addScreen<UICarIn>("UICarIn", switcher.transform);
        SceneCommon.addScreen<UIPlaying>("UIPlaying", switcher.transform);
        SceneCommon.addScreen<UIGameComplete>("UIGameComplete", switcher.transform);
        SceneCommon.addScreen<UIGameFailed>("UIGameFailed", switcher.transform);
        SceneCommon.addAudio();
        new GameObject("TouchHelper").AddComponent<TouchHelper>();
        new GameObject("TutorialController").AddComponent<TutorialController>();
        // The level and its waves (GunnerSceneZombies adds the creators); lists start empty as the scene holds them.
        new GameObject("ZombieLevel").AddComponent<ZombieLevel>();
        new GameObject("ZombieListGetter").AddComponent<ZombieListGetter>();
        ZombieWave wave = new GameObject("ZombieWave").AddComponent<ZombieWave>();
        wave.creatorCanLookList = new List<ZombieCreator>();

        GameStateController state = new GameObject("GameStateController").AddComponent<GameStateController>();
        state.canLookDirections = new CarDirection[] { CarDirection.FORWARD, CarDirection.RIGHT, CarDirection.BACK, CarDirection.LEFT };

        // The drive-in: its own clip carries the car and the camera in; imgBlack fades out and in.
        GameObject carIn = new GameObject("CarIn");
        addClips(carIn, "car_in:3");
        CarInController carInCtrl = carIn.AddComponent<CarInController>();
        carInCtrl.speed = 10;
        carInCtrl.carHolder = SceneCommon.child("carHolder", carIn.transform, Vector3.zero);
        carInCtrl.weaponHolder = SceneCommon.child("weaponHolder", carIn.transform, Vector3.zero);
        carInCtrl.imgBlack = SceneCommon.child("imgBlack", carIn.transform, Vector3.zero).gameObject.AddComponent<GUITexture>();
        addClips(carInCtrl.imgBlack.gameObject, "img_black_fade:2");

        // The camera rig: CameraController turns the main camera, cameraHolder plays the shakes.
        Camera cam = SceneCommon.addMainCamera(new Vector3(0, 3, -12));
        cam.transform.parent = carIn.transform;
        CameraController cameraCtrl = cam.gameObject.AddComponent<CameraController>();
        carInCtrl.cameraCtrl = cameraCtrl;
        cameraCtrl.walkSpeed = 5;
        cameraCtrl.angleUpClamp = 30;
        cameraCtrl.angleDownClamp = 20;
        cameraCtrl.curveLerpRotate = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        cameraCtrl.cameraHolder = SceneCommon.child("cameraHolder", cam.transform, Vector3.zero);
        addClips(cameraCtrl.cameraHolder.gameObject, "camera_in:1.5", "camera_shake:0.2", "camera_shake_rocket_emit:0.4",
            "camera_shake_damaged:0.5", "camera_shake_explode:1", "camera_shake_explode_little:0.6", "camera_car_die:2");
        // Per start direction: (start yaw, left clamp, right clamp); the two-direction table has the
        // start-look-left window (reaching right) first, then the one reaching left.
        cameraCtrl.angleHorizontalClampList_1 = new Vector3[4];
        cameraCtrl.angleHorizontalClampList_2 = new Vector3[8];
        cameraCtrl.angleHorizontalClampList_3 = new Vector3[4];
        for (int d = 0; d < 4; d++)
        {
            cameraCtrl.angleHorizontalClampList_1[d] = new Vector3(d * 90, -45, 45);
            cameraCtrl.angleHorizontalClampList_2[d * 2] = new Vector3(d * 90, -45, 135);
            cameraCtrl.angleHorizontalClampList_2[d * 2 + 1] = new Vector3(d * 90, -135, 45);
            cameraCtrl.angleHorizontalClampList_3[d] = new Vector3(d * 90, -135, 135);
        }

        Car car = new GameObject("Car").AddComponent<Car>();
        car.property_health = 100;
        car.property_warnigRange = 5;

        Warning warning = new GameObject("Warning").AddComponent<Warning>();
        warning.cameraTransform = warning.cameraTrans = cam.transform;
        for (int d = 0; d < 4; d++)
        {
            warning.warningViewList[d] = SceneCommon.child("warningView" + d, warning.transform, Vector3.zero).gameObject.AddComponent<MeshRenderer>();
        }

        cameraCtrl.radar = buildRadar(cam.transform);
        GunnerSceneZombies.build(wave);
        EngineHost.endScene();
    }

    /// <summary>
    /// The radar: the map with one L1, L2 and L3 icon per direction, the scanner and the coming
    /// flags; it hides itself on Awake until the game starts.
    /// </summary>
    static Radar buildRadar(Transform cameraTrans)
    {
        GameObject go = new GameObject("Radar");
        Radar radar = go.AddComponent<Radar>();
        radar.cameraTrans = cameraTrans;
        radar.allHolder = SceneCommon.child("allHolder", go.transform, Vector3.zero);
        radar.leftPivot = SceneCommon.child("leftPivot", radar.allHolder, new Vector3(-0.8f, 0, 0));
        radar.transCarDirection = SceneCommon.child("transCarDirection", radar.leftPivot, Vector3.zero);
        radar.transMap = SceneCommon.child("transMap", radar.leftPivot, Vector3.zero);
        radar.scaner = addClips(SceneCommon.child("scaner", radar.transMap, Vector3.zero).gameObject, "radar_scan:2");
        radar.L1List = new Transform[4];
        radar.L2List = new Transform[4];
        radar.L3List = new Transform[4];
        radar.renderDirComingFlags = new Renderer[4];
        for (int d = 0; d < 4; d++)
        {
            radar.L1List[d] = radarIcon("L1_" + d, radar.transMap);
            radar.L2List[d] = radarIcon("L2_" + d, radar.transMap);
            radar.L3List[d] = radarIcon("L3_" + d, radar.transMap);
            radar.renderDirComingFlags[d] = SceneCommon.child("comingFlag" + d, radar.leftPivot, Vector3.zero).gameObject.AddComponent<MeshRenderer>();
        }
        return radar;
    }

    static Transform radarIcon(string name, Transform parent)
    {
        Transform icon = SceneCommon.child(name, parent, Vector3.zero);
        icon.gameObject.AddComponent<MeshRenderer>();
        addClips(icon.gameObject, "radar_object_flash:0.5", "radar_object_attack:0.5");
        return icon;
    }


    /// <summary>Adds an Animation with clips given as "name:length"; the first is the default.</summary>
    static Animation addClips(GameObject go, params string[] clips)
    {
        Animation anim = go.AddComponent<Animation>();
        foreach (string c in clips)
        {
            string[] p = c.Split(':');
            anim.engineAddClip(p[0], float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture));
        }
        anim.clip = anim[clips[0].Split(':')[0]].clip;
        return anim;
    }
}
