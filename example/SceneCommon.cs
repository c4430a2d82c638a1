using UnityEngine;

/// <summary>
/// The objects every scene holds: the main camera, the UI switcher with its door animation and
/// curtain camera, the audio controller, and one object per screen.
/// </summary>
public static class SceneCommon
{
    public static Camera addMainCamera(Vector3 pos)
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = pos;
        return go.AddComponent<Camera>();
    }

    /// <summary>UISwitcher whose UP_DOWN_DOOR animation is a curtain fade shown by its own camera.</summary>
    public static UISwitcher addSwitcher()
    {
        GameObject go = new GameObject("UISwitcher");
        UISwitcher switcher = go.AddComponent<UISwitcher>();
        GameObject door = new GameObject("UpDownDoor");
        door.transform.parent = go.transform;
        UIShowHideAnimCurtain curtain = door.AddComponent<UIShowHideAnimCurtain>();
        curtain.curtain = door.AddComponent<GUITexture>();
        curtain.curtain.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        curtain.curtain.enabled = false;
        switcher.commonShowHideAnimList = new UIShowHideAnimBase[] { curtain };
        switcher.uiList = new System.Collections.Generic.List<UIBase>();
        switcher.stableUIList = new System.Collections.Generic.List<UIBase>();
        switcher.commonSwitchAnimTypeList = new System.Collections.Generic.List<CommonUISwitchAnimType>();
        GameObject curtainCamera = new GameObject("CurtainCamera");
        curtainCamera.transform.parent = go.transform;
        switcher.cameraCurtain = curtainCamera.AddComponent<Camera>();
        switcher.cameraCurtain.enabled = false;
        return switcher;
    }

    public static AudioController addAudio()
    {
        return new GameObject("AudioController").AddComponent<AudioController>();
    }

    /// <summary>A screen object named as its prefab: UIBase loads "UI/" + name + "Getter".</summary>
    public static T addScreen<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>An empty child object at a local position.</summary>
    public static Transform child(string name, Transform parent, Vector3 localPos)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.localPosition = localPos;
        return t;
    }
}
