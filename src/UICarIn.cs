/*
 * A concrete panel whose content is the UICarInGetter component on the prefab instance loaded from
 * the base class's path. A static instance points to it; a second copy only logs a warning and
 * does not take over, and the registered copy clears the instance when destroyed.
 */
using UnityEngine;

public class UICarIn : UIBase {
    public UICarInGetter uiGetter;
    public static UICarIn instance;

    public void Awake() {
        if( instance != null && instance != this ) {
            Debug.LogWarning( instance.name + " instance should be singleton!" );
            return;
        }
        instance = this;
    }

    public void OnDestroy() {
        if( instance == this ) instance = null;
    }

    protected override void onInternalUIInit() {
        base.onInternalUIInit();
    }

    protected override MonoBehaviour internalGetUIGetter() {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull() {
        uiGetter = null;
    }

    protected override void internalCreateUI() {
        GameObject ui = creator.createUI( transform,prefabName );
        if( ui != null ) {
            uiGetter = ui.GetComponent<UICarInGetter>();
        }
    }
}
