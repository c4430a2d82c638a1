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
        if (instance == this) instance = null;
    }
}
