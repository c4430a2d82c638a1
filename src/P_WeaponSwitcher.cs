/*
 * Shows one gun or rocket model at a time by moving scene objects from prefabList under
 * parentHolder, starting from the GameController's current gun or rocket type. toIndex, toNext and
 * toLast change the index and play the switch sound. toIndex and showFeature can also move
 * P_TransformCamera to a close-up computed from the model's renderer bounds and raise its render
 * queue; hideFeature and the next toIndex lower it back to 2000.
 */
using UnityEngine;

public class P_WeaponSwitcher : P_SwitcherBase
{
    public bool isGun;
    public GameObject[] prefabList;
    public GameObject currentShow;
    public Transform parentHolder;
    public int index;

    /// <summary>
    /// featureDistanceFactor scales the camera distance in model radii. featureLookForwardFacor
    /// blends the view direction between the model's forward (1) and its left (0). featurePosUpBy
    /// raises the camera.
    /// </summary>
    public float featureDistanceFactor;
    public float featureLookForwardFacor;
    public float featurePosUpBy;

    void Start()
    {
        if (isGun)
        {
            index = GameController.gunType;
        }
        else
        {
            index = GameController.rocketType;
        }
        swtichTo(currentShow, prefabList[index]);
    }

    void Update()
    {

    }

    /// <summary>
    /// Returns early when the index is unchanged, so there is no sound or camera move. An index
    /// past the end becomes the last one: 7 with 5 items becomes 4.
    /// </summary>
    public override void toIndex(int _index, bool needSwitchFeature)
    {
        if (index == _index)
        {
            return;
        }
        if (needSwitchFeature)
        {
            // The outgoing model's queue goes back to 2000, Unity's default geometry queue, before
            // it is hidden.
            Renderer currentRenderer = currentShow.GetComponentInChildren<Renderer>();
            if (currentRenderer != null)
            {
                currentRenderer.material.renderQueue = 2000;
            }
        }
        if (_index > prefabList.Length - 1)
        {
            _index = prefabList.Length - 1;
        }
        index = _index;
        swtichTo(currentShow, prefabList[index]);
       MonoInstance<AudioController>.instance.play(AudioType.SWITCH_WEAPON);
        if (needSwitchFeature)
        {
            Renderer renderer = currentShow.GetComponentInChildren<Renderer>();
            if (renderer != null)
            {
                // Example: extents magnitude 1, distance factor 3 and forward factor 1 put the
                // camera 3 units along the model's forward from its centre, raised by
                // featurePosUpBy and looking back at the centre.
                float radius = renderer.bounds.extents.magnitude;
                Vector3 forward = (renderer.transform.forward * featureLookForwardFacor - renderer.transform.right * (1 - featureLookForwardFacor)).normalized;
                Vector3 to = renderer.bounds.center + forward * radius * featureDistanceFactor;
                to += Vector3.up * featurePosUpBy;
                Quaternion rotateTo = Quaternion.LookRotation(renderer.bounds.center - to);
                MonoInstance<P_TransformCamera>.instance.toNextFeature(to, rotateTo);
                // 3100 is after Unity's transparent queue of 3000, so the featured model draws
                // after transparent geometry.
                renderer.material.renderQueue = 3100;
            }
        }
    }

    public override void toNext()
    {
        index = (index + 1) % prefabList.Length;
        swtichTo(currentShow, prefabList[index]);
        MonoInstance<AudioController>.instance.play(AudioType.SWITCH_WEAPON);
    }

    public override void toLast()
    {
        index = (index + prefabList.Length - 1) % prefabList.Length;
        swtichTo(currentShow, prefabList[index]);
        MonoInstance<AudioController>.instance.play(AudioType.SWITCH_WEAPON);
    }

    /// <summary>
    /// Entries are moved, not instantiated: the old one is deactivated and parented back under this
    /// switcher, and the new one is activated and placed at parentHolder's origin with no local
    /// rotation.
    /// </summary>
    public void swtichTo(GameObject current, GameObject prefabTo)
    {
        if (current != null)
        {
            current.SetActiveRecursively(false);
            current.transform.parent = this.transform;
        }
        if (prefabTo != null)
        {
            prefabTo.SetActiveRecursively(true);
            currentShow = prefabTo;

            currentShow.transform.parent = parentHolder;

            currentShow.transform.localPosition = Vector3.zero;
            currentShow.transform.localRotation = Quaternion.identity;


        }
    }

    /// <summary>
    /// Same camera placement as toIndex, but it calls toFeature rather than toNextFeature.
    /// </summary>
    public override void showFeature()
    {
        Renderer renderer = currentShow.GetComponentInChildren<Renderer>();
        if (renderer != null)
        {
            float radius = renderer.bounds.extents.magnitude;
            Vector3 forward = (renderer.transform.forward * featureLookForwardFacor - renderer.transform.right * (1 - featureLookForwardFacor)).normalized;
            Vector3 to = renderer.bounds.center + forward * radius * featureDistanceFactor;
            to += Vector3.up * featurePosUpBy;
            Quaternion rotateTo = Quaternion.LookRotation(renderer.bounds.center - to);
            MonoInstance<P_TransformCamera>.instance.toFeature(to, rotateTo);
            renderer.material.renderQueue = 3100;
        }
    }

    /// <summary>
    /// Undoes showFeature's queue change and returns the camera to its normal view.
    /// </summary>
    public override void hideFeature()
    {
        Renderer renderer = currentShow.GetComponentInChildren<Renderer>();
        if (renderer != null)
        {
            renderer.material.renderQueue = 2000;
        }
        MonoInstance<P_TransformCamera>.instance.backToNormal();
    }
}
