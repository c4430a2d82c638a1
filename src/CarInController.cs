/*
 * Plays the car-arrival intro. startCarIn loads the car, gun and rocket prefabs, attaches the
 * weapons to the car, turns off H_Car and the camera, plays its own animation and schedules the
 * brake sound and the end of the clip. A click or tap before the fade skips ahead. Either path
 * plays the imgBlack fade: at 0.7 s the camera is placed and re-enabled, the car is hidden, the
 * game state starts and camera_in plays, and at 2 s this object is destroyed.
 */
using UnityEngine;

public class CarInController : MonoInstance<CarInController>
{

    public Transform weaponHolder;

    public Transform carHolder;



    public float speed;


    public GUITexture imgBlack;

    public CameraController cameraCtrl;

    public void startCarIn()
    {
        isSkip = false;
        hasDarkOut = false;

        // Prefab names use the type index plus one, so carType 0 loads "Highway/Car_1_Root"; a
        // missing prefab is skipped without error.
        UnityEngine.Object prefab = Resources.Load("Highway/Car_" + (GameController.carType + 1) + "_Root");

        if (prefab != null)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            if (go != null)
            {
                go.transform.parent = carHolder;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;

                // The weapon holder follows the car prefab's holder point, so the gun and rocket
                // loaded next ride on the car.
                weaponHolder.parent = go.GetComponent<P_WeaponHolderPointGetter>().holderPoint;
                weaponHolder.localPosition = Vector3.zero;
                weaponHolder.localRotation = Quaternion.identity;
            }
        }

        prefab = Resources.Load("Highway/gun" + (GameController.gunType + 1) + "_point");

        if (prefab != null)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            if (go != null)
            {
                go.transform.parent = weaponHolder;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
            }
        }

        prefab = Resources.Load("Highway/rocket" + (GameController.rocketType + 1) + "_Point");

        if (prefab != null)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            if (go != null)
            {
                go.transform.parent = weaponHolder;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
            }
        }

        if (MonoInstance<H_Car>.instance != null)
        {
            MonoInstance<H_Car>.instance.enabled = false;
        }

        animation .Play();



        // The brake sound comes at 1.5 s and the fade at 2.5 s unless the player skips first.
        Invoke("onCarAnimOver", 2.5f);
        Invoke("onCarBrake", 1.5f);
       
        // Keeps the camera's LateUpdate input off until onImgBlackAnimHalf enables it again.
        cameraCtrl.enabled = false;



    }

   public  void destroy()
    {
        // The camera is reparented to this object's parent first, so destroying this object does
        // not take the camera with it if it is a child.
        cameraCtrl.transform.parent = transform.parent;
        Object.Destroy(gameObject);
        System.GC.Collect();

        Resources.UnloadUnusedAssets();
    }
    
    bool isSkip;

    /// <summary>
    /// The brake sound is dropped if the player skipped before 1.5 s.
    /// </summary>
    void onCarBrake()
    {
        if (!isSkip)
        {
            MonoInstance<AudioController>.instance.play(AudioType.CAR_BRAKE);
        }
    }

    void updateWheel(float speed)
    {
        // Each wheel turns deltaTime × speed × 100 degrees per frame, for example 0.02 × 3 × 100 =
        // 6 degrees.
        for (int i = 0; i < MonoInstance<H_Car>.instance.forwardWheels.Length; i++)
        {
            MonoInstance<H_Car>.instance.forwardWheels[i].Rotate (Vector3.right, Time.deltaTime * speed * 100, Space.Self);
        }

        for (int i = 0; i < MonoInstance<H_Car>.instance.backWheels.Length; i++)
        {
            MonoInstance<H_Car>.instance.backWheels[i].Rotate(Vector3.right, Time.deltaTime * speed * 100, Space.Self);
        }
    }

    void Update()
    {
        if (MonoInstance<H_Car>.instance != null)
        {
            updateWheel(speed);
        }

        // A skip needs a press followed by a release, and once the fade has started hasDarkOut
        // blocks another one.
        if (!hasDarkOut &&  Input.GetMouseButtonDown(0))
        {
            isTouchDown = true;
        }
       
        if (!hasDarkOut && isTouchDown && Input.GetMouseButtonUp(0))
        {
            isSkip = true;

            imgBlack.animation.Play();

            Invoke("onImgBlackAnimOver", 2f);
            Invoke("onImgBlackAnimHalf", 0.7f);

            hasDarkOut = true;
        }
    }

    bool isTouchDown;
    bool hasDarkOut;

    void onCarAnimOver()
    {
        // If the player already skipped, the fade is not started a second time.
        if (isSkip)
        {
            return;
        }

        imgBlack.animation.Play();

        Invoke("onImgBlackAnimOver", 2f);
        Invoke("onImgBlackAnimHalf", 0.7f);
        hasDarkOut = true;
    }

    void onImgBlackAnimHalf()
    {
        // The camera is set at height 2.5, level and facing starEulerY, the heading set by
        // setStartRotation.
        cameraCtrl.transform.position = new Vector3(0, 2.5f, 0);
        cameraCtrl.enabled = true;
        carHolder.gameObject.SetActiveRecursively(false);
        cameraCtrl.transform.eulerAngles = new Vector3(0, cameraCtrl.starEulerY, cameraCtrl.transform.eulerAngles.z);
        MonoInstance<GameStateController>.instance.init();
        cameraCtrl.cameraHolder.animation.Play("camera_in");

        animation.Stop();
    }

    void onImgBlackAnimOver()
    {
       destroy();
    }
}
