/*
 * Loads the pause layout through the creator and hands its getter to UIBase; with no click
 * override here, each button press goes only to UIBase's handler.
 */
using UnityEngine;

/// <summary>
/// Highway pause screen; resume, restart, quit and option are handled by H_GameStateController's
/// state machine.
/// </summary>
public class UIPause : UIBase
{
    public UIPauseGetter uiGetter;

    public static UIPause instance;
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
        // Only the registered copy clears instance, so destroying a duplicate leaves it intact.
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
        // A failed load keeps the previous uiGetter.
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UIPauseGetter>();
        }
    }
}
