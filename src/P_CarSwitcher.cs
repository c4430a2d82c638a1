/*
 * Shows one car from prefabList at a time under carGroup and moves the shared weapon holder onto
 * that car's mount point. Every index change goes through swtichTo, which also resets the camera
 * zoom for the new index. While feature mode is on, Update feeds a steady sideways input to the
 * camera so it keeps turning.
 */
using UnityEngine;

public class P_CarSwitcher : P_SwitcherBase {

    public Transform weaponHolder;

    public GameObject[] prefabList;
    public GameObject currentShow;

    public bool isInFeature;
    
    public int index = 0;

    public Transform carGroup;
    // Use this for initialization
    void Start () {
        index = GameController.carType;
        swtichTo(currentShow,prefabList[index]);
	}

    public override void toIndex(int _index,bool needSwitchFeature)
    {
        // Reselecting the shown car returns before any sound or zoom reset. Indices above the last
        // are clamped: with 5 prefabs, 9 becomes 4.
        if (index == _index)
        {
            return;
        }
        if (_index > prefabList.Length - 1)
        {
            _index = prefabList.Length - 1;
        }
        index = _index;
        swtichTo(currentShow, prefabList[index]);
        MonoInstance<AudioController>.instance.play(AudioType.SWITCH_CAR);
    }

    public override void toNext()
    {
        // Wraps forward: with 3 prefabs, index 2 becomes 0.
        index = (index + 1) % prefabList.Length;
        swtichTo(currentShow, prefabList[index]);
        MonoInstance<AudioController>.instance.play(AudioType.SWITCH_CAR);
    }

    public override void toLast()
    {
        // Adding the length first keeps the result non-negative: with 3 prefabs, index 0 becomes
        // (0 + 3 - 1) % 3 = 2.
        index = (index + prefabList.Length - 1) % prefabList.Length;
        swtichTo(currentShow, prefabList[index]);
        MonoInstance<AudioController>.instance.play(AudioType.SWITCH_CAR);
    }

    void swtichTo(GameObject current,GameObject prefabTo)
    {
        if (current != null)
        {
            // The holder may still be a child of the outgoing car, so it is detached first;
            // otherwise SetActiveRecursively(false) would hide it along with the car.
            weaponHolder.parent = null;
            current.SetActiveRecursively(false);
            current.transform.parent = transform;     
        }
        if (prefabTo != null)
        {
            prefabTo.SetActiveRecursively(true);
            currentShow = prefabTo;
            currentShow.transform.parent = carGroup;

            currentShow.transform.localPosition = Vector3.zero;
            currentShow.transform.localRotation = Quaternion.identity;

            P_WeaponHolderPointGetter pointGetter = currentShow.GetComponent<P_WeaponHolderPointGetter>();
            // Without a holder point on the new car, the weapon holder stays unparented where it
            // was.
            if (pointGetter != null)
            {
                weaponHolder.parent = pointGetter.holderPoint;

                weaponHolder.localPosition = Vector3.zero;
                weaponHolder.localRotation = Quaternion.identity;
            }
        }

        // Reads the field index, so callers must already have stored the new car's index there.
        MonoInstance<P_TransformCamera>.instance.updateZoom2Origin(index);
    }

    public override void showFeature()
    {
        isInFeature = true;
    }

    public override void hideFeature()
    {
        isInFeature = false;
    }

    // Update is called once per frame
    void Update () {
        if (isInFeature)
        {
            float deltaTime = Time.deltaTime;
            if (deltaTime > P_TransformCamera.MAX_DELTA_TIME)
            {
                deltaTime = P_TransformCamera.MAX_DELTA_TIME;
            }
            // At the capped frame time this adds about 1.1 degrees of wanted yaw per frame with
            // the default yaw sensitivity of 1000 (0.0333 × 0.0333 × 1000).
            MonoInstance<P_TransformCamera>.instance.updateRotateInput(new Vector2(1, 0) * deltaTime, deltaTime);
        }
	}
}
