using UnityEngine;

/// <summary>
/// Builds the garage scene (scene 1) the way the scene file holds it: the screens and the shared
/// head, the car, gun and rocket switchers with their models, the orbit camera with its blur mask,
/// and P_GameStateController, which starts the garage.
/// </summary>
public static class GarageScene
{
    public static void build()
    {
        EngineHost.beginScene();
        UISwitcher switcher = SceneCommon.addSwitcher();
        SceneCommon.addAudio();
        new GameObject("TutorialController").AddComponent<TutorialController>();

        // The head stays up under every screen; dialogs block its input as a stable UI.
        UIHead head = SceneCommon.addScreen<UIHead>("UIHead", switcher.transform);
        switcher.stableUIList.Add(head);
        SceneCommon.addScreen<P_UICarport>("P_UICarport", switcher.transform);
        SceneCommon.addScreen<P_UIUpgrade>("P_UIUpgrade", switcher.transform);
        SceneCommon.addScreen<UIStore>("UIStore", switcher.transform);
        SceneCommon.addScreen<UISureDialog>("UISureDialog", switcher.transform).isDialog = true;
        SceneCommon.addScreen<P_UIUnlockBuyDialog>("P_UIUnlockBuyDialog", switcher.transform).isDialog = true;
        // The reward dialog's layout is in the scene, hidden until shown.
        P_UIVideoCheckDialog video = SceneCommon.addScreen<P_UIVideoCheckDialog>("P_UIVideoCheckDialog", switcher.transform);
        video.isDialog = true;
        video.uiGetter = SceneCommon.child("P_UIVideoCheckDialogGetter", video.transform, Vector3.zero).gameObject.AddComponent<P_UIVideoCheckDialogGetter>();
        Transform btOk = SceneCommon.child("btOk", video.uiGetter.transform, new Vector3(0.5f, 0.33f, 0));
        btOk.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(-40, -20, 80, 40);
        video.uiGetter.btOk = btOk.gameObject.AddComponent<MyButton>();
        video.uiGetter.gameObject.SetActiveRecursively(false);

        // The orbit camera: the main camera sits on the holder's -z axis, the blur mask in front of it.
        Transform cameraHolder = new GameObject("CameraHolder").transform;
        cameraHolder.position = new Vector3(0, 1, 0);
        cameraHolder.eulerAngles = new Vector3(15, 30, 0);
        Camera cam = SceneCommon.addMainCamera(Vector3.zero);
        cam.transform.parent = cameraHolder;
        P_TransformCamera transformCamera = cam.gameObject.AddComponent<P_TransformCamera>();
        transformCamera.cameraHolder = cameraHolder;
        transformCamera.curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        transformCamera.blurMask = SceneCommon.child("BlurMask", cam.transform, new Vector3(0, 0, 1)).gameObject.AddComponent<MeshRenderer>();
        transformCamera.blurMask.gameObject.active = false;

        // Cars stand in carGroup one at a time; the weapon holder rides on the shown car.
        P_CarSwitcher carSwitcher = new GameObject("P_CarSwitcher").AddComponent<P_CarSwitcher>();
        carSwitcher.carGroup = new GameObject("CarGroup").transform;
        carSwitcher.weaponHolder = new GameObject("WeaponHolder").transform;
        carSwitcher.prefabList = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject car = new GameObject("Car_" + (i + 1));
            car.transform.parent = i == 0 ? carSwitcher.carGroup : carSwitcher.transform;
            car.AddComponent<P_WeaponHolderPointGetter>().holderPoint = SceneCommon.child("holderPoint", car.transform, new Vector3(0, 1.5f, -0.5f));
            car.SetActiveRecursively(i == 0);
            carSwitcher.prefabList[i] = car;
        }
        carSwitcher.currentShow = carSwitcher.prefabList[0];
        carSwitcher.weaponHolder.parent = carSwitcher.prefabList[0].GetComponent<P_WeaponHolderPointGetter>().holderPoint;

        P_GameStateController state = new GameObject("P_GameStateController").AddComponent<P_GameStateController>();
        state.uiHead = head;
        state.carSwitcher = carSwitcher;
        state.gunSwitcher = addWeaponSwitcher("P_GunSwitcher", "gun", SceneCommon.child("gunPoint", carSwitcher.weaponHolder, Vector3.zero));
        state.gunSwitcher.isGun = true;
        state.rocketSwitcher = addWeaponSwitcher("P_RocketSwitcher", "rocket", SceneCommon.child("rocketPoint", carSwitcher.weaponHolder, new Vector3(0, 0.3f, 0)));
        EngineHost.endScene();
    }

    /// <summary>5 models, each a blank renderer; the first is shown on parentHolder.</summary>
    static P_WeaponSwitcher addWeaponSwitcher(string name, string model, Transform parentHolder)
    {
        P_WeaponSwitcher switcher = new GameObject(name).AddComponent<P_WeaponSwitcher>();
        switcher.parentHolder = parentHolder;
        switcher.featureDistanceFactor = 3;
        switcher.featureLookForwardFacor = 0.5f;
        switcher.featurePosUpBy = 0.3f;
        switcher.prefabList = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject go = new GameObject(model + (i + 1));
            go.AddComponent<MeshRenderer>();
            go.transform.parent = i == 0 ? parentHolder : switcher.transform;
            go.SetActiveRecursively(i == 0);
            switcher.prefabList[i] = go;
        }
        switcher.currentShow = switcher.prefabList[0];
        return switcher;
    }
}
