using UnityEngine;

/// <summary>
/// Main menu screen (scene 0); other scenes only null-check its instance.
/// </summary>
public class UIMainMenu : UIBase
{
    public UIMainMenuGetter uiGetter;

    public static UIMainMenu instance;
    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    protected void OnDestroy()
    {
        instance = null;
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    protected override void internalCreateUI()
    {
        GameObject ui = creator.createUI(transform, prefabName);
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UIMainMenuGetter>();
        }
    }
}
