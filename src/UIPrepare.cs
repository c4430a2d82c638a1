/*
 * Loads the prepare layout through the creator and gives UIBase its getter; with no click override
 * here, clicks go only to UIBase's handler.
 */
using UnityEngine;

/// <summary>
/// First highway screen; its play button is handled by H_GameStateController's state machine.
/// </summary>
public class UIPrepare : UIBase
{
    public UIPrepareGetter uiGetter;

    public static UIPrepare instance;
    protected void Awake()
    {
        // A duplicate logs a warning and returns, leaving instance on the first copy.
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
        // No getter is taken when the prefab does not load.
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UIPrepareGetter>();
        }
    }
}
