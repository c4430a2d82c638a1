/*
 * The base class for UI panels whose visible content lives in a separately loaded "getter" object,
 * which subclasses supply through internalGetUIGetter and internalCreateUI. Start loads the
 * content when isLoadAtStart is set, hides it, and runs one-time init. Init collects child widgets
 * and buttons, initialises them, offsets their depth and wires button events to forwarders. show
 * and hide start the panel's animations and report completion to UISwitcher, either at once when
 * there are none or when every animation has stopped. hideImp either deactivates the content or
 * destroys it and clears hasInit, so the next showImp reloads and re-initialises.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBase : MonoBehaviour {
    public delegate void OnUIInitMethod(UIBase ui);
    public CommonUISwitchAnimType defaultSwitchType;
    /// <summary>
    /// When set, hideImp destroys the loaded content instead of only deactivating it.
    /// </summary>
    public bool willDestroy = false;
    public bool isLoadAtStart = true;
    public bool isAddToUIStack = true;
    public bool isClearUIStack = false;
    public UIWidget[] allWidgets;
    public MyButton[] allButtons;
    public bool isDialog = false;
    /// <summary>
    /// Guards onInternalUIInit so widgets are initialised and depth-offset once per loaded content.
    /// </summary>
    protected bool hasInit = false;
    public OnUIInitMethod onUIInit;
    public UIShowHideAnimBase[] showHideAnimList;
    public int uiDepth = 0;
    /// <summary>
    /// Holds the last instantiated content, which hideImp destroys through it when willDestroy is
    /// set.
    /// </summary>
    protected UICreator creator = new UICreator();

    protected MyButton.ButtonEvent onExternalButtonClick;
    protected MyButton.ButtonEvent onExternalButtonDown;
    protected MyButton.ButtonEvent onExternalButtonUp;

    protected string prefabName {
        get { return internalGetPrefabeName(); }
    }

    protected void Start() {
        // Update stays off from the start until enableUpdate is called.
        disableUpdate();
        // Content that is already assigned is initialised directly without loading anything.
        if( internalGetUIGetter() != null ) {
            if( !hasInit ) {
                onInternalUIInit();
                hasInit = true;
            }
        } else {
            if( isLoadAtStart ) {
                internalCreateUI();

                if( internalGetUIGetter() == null ) {
                    if( GameController.isLogWarning ) {
                        Debug.LogWarning( "fail to create " + prefabName );
                    }
                    return;
                }

                // Loaded content starts inactive and stays so until showImp activates it.
                internalGetUIGetter().gameObject.SetActiveRecursively( false );
                if( !hasInit ) {
                    onInternalUIInit();
                    hasInit = true;
                }
            }
        }
    }

    public virtual void show() {
        if( GameController.isLog ) {
            Debug.Log( name + " show" );
        }

        showImp();

        // With no animations, completion is reported at once. Otherwise onOneAnimShowOver reports
        // it after the last animation stops.
        if( !startShowAnim() ) {
            MonoInstance<UISwitcher>.instance.onShowOver( this );
        }
    }

    public virtual void hide() {
        if( GameController.isLog ) {
            Debug.Log( name + " hide" );
        }

        // Widgets are notified before the hide animations start.
        foreach( UIWidget widget in allWidgets ) {
            widget.onHide();
        }

        if( !startHideAnim() ) {
            MonoInstance<UISwitcher>.instance.onHideOver( this );
        }
    }

    /// <summary>
    /// Uses a flag separate from isIgnoreInput, so the two can be toggled independently. A null
    /// widget list before init is tolerated.
    /// </summary>
    public void extraIgnoreInput() {
        if( allWidgets != null ) {
            foreach( UIWidget widget in allWidgets ) {
                widget.isExtraIgnoreInput = true;
            }
        }
    }

    public void extraAcceptInput() {
        if( allWidgets != null ) {
            foreach( UIWidget widget in allWidgets ) {
                widget.isExtraIgnoreInput = false;
            }
        }
    }

    public void ignoreInput() {
        if( allWidgets != null ) {
            foreach( UIWidget widget in allWidgets ) {
                widget.isIgnoreInput = true;
            }
        } else if( GameController.isLogWarning ) {
            Debug.LogWarning( "allWidgets is null" );
        }
    }

    public void acceptInput() {
        if( allWidgets != null ) {
            foreach( UIWidget widget in allWidgets ) {
                widget.isIgnoreInput = false;
            }
        }
    }

    public virtual void disableUpdate() {
        this.enabled = false;
    }

    public virtual void enableUpdate() {
        this.enabled = true;
    }

    protected virtual void onInternalUIInit() {
        genAllWidgets();
        // Every widget is initialised before any postInit runs, so postInit can rely on sibling
        // widgets being set up. The depth is added to each widget's current z.
        foreach( UIWidget widget in allWidgets ) {
            widget.init();
            widget.transform.position = new Vector3( widget.transform.position.x, widget.transform.position.y, widget.transform.position.z + uiDepth );
        }
        foreach( UIWidget widget in allWidgets ) {
            widget.postInit();
        }
        // The init callback fires after postInit but before buttons are wired.
        if( onUIInit != null ) {
            onUIInit( this );
        }
       
        if( allButtons != null ) {
            foreach( MyButton bt in allButtons ) {
                registerButtonEvent( bt );
            }
        }
        // With no animations configured, or with a null first entry, the list falls back to the
        // animation components found on the loaded content.
        if( showHideAnimList == null || showHideAnimList.Length == 0 || showHideAnimList[0] == null ) {
            showHideAnimList = internalGetUIGetter().GetComponents<UIShowHideAnimBase>();
        }
    }



    /// <summary>
    /// Adds the depth to each widget's current z rather than setting it, and init adds uiDepth
    /// again. For example, z 1 with uiDepth 2 becomes 3 after init, and a later setUIDepth(2) makes
    /// it 5.
    /// </summary>
    public void setUIDepth(int depth) {
        uiDepth = depth;
        if( allWidgets == null ) {
            return;
        }

        foreach( UIWidget widget in allWidgets ) {
            widget.transform.position = new Vector3( widget.transform.position.x, widget.transform.position.y, widget.transform.position.z + uiDepth );
        }
    }

    /// <summary>
    /// The default returns null, meaning no content. Subclasses return their loaded object.
    /// </summary>
    protected virtual MonoBehaviour internalGetUIGetter() {
        return null;
    }

    protected virtual void internalSetUIGetterNull() {
    }

    /// <summary>
    /// For example, an object named UICarIn gives the path "UI/UICarInGetter".
    /// </summary>
    protected virtual string internalGetPrefabeName() {
        return "UI/" + gameObject.name + "Getter";
    }

    protected virtual void internalCreateUI() {
    }

  

    
    protected virtual void genAllWidgets() {
        // Passing true includes inactive children, so widgets under hidden objects are collected
        // too.
        allWidgets = GetComponentsInChildren<UIWidget>( true );
        List<MyButton> allButtonList = new List<MyButton>();
        foreach( UIWidget widget in allWidgets ) { 
            MyButton bt = widget as MyButton;
            if( bt!=null ){
                allButtonList.Add( bt );
            }
        }
        allButtons = allButtonList.ToArray();
    }

    public virtual void showImp() {
        // Loads on demand when Start did not load the content or hideImp destroyed it.
        if( internalGetUIGetter() == null ) {
            float loadStartTime = Time.realtimeSinceStartup;
            if( GameController.isLog ) {
                Debug.Log( "#" + name + " load# start time:" + Time.realtimeSinceStartup );
            }

            internalCreateUI();

            if( GameController.isLog ) {
                Debug.Log( "#" + name + " load# end time:" + Time.realtimeSinceStartup + " | load time:" + (Time.realtimeSinceStartup - loadStartTime) );
            }

            if( internalGetUIGetter() == null ) {
                if( GameController.isLogWarning ) {
                    Debug.LogWarning( "fail to create " + ToString() + "getter" );
                }
                return;
            }
        }
        if( !hasInit ) {
            hasInit = true;
            onInternalUIInit();
        }
        internalGetUIGetter().gameObject.SetActiveRecursively( true );
    }

    public virtual void hideImp() {
        if( willDestroy ) {
            internalSetUIGetterNull();
            // Destroys the creator's last instance, frees unused assets and resets hasInit, so the
            // next showImp reloads and re-initialises.
            creator.desdroyUI();
            hasInit = false;
        } else {
            internalGetUIGetter().gameObject.SetActiveRecursively( false );
        }
    }

    protected virtual void onShowOver() {
        MonoInstance<UISwitcher>.instance.onShowOver( this );
        
    }

    protected virtual void onHideOver() {
        MonoInstance<UISwitcher>.instance.onHideOver( this );
    }

    protected bool startShowAnim() {
        bool isHaveAnim = false;
        if( showHideAnimList != null ) {
            foreach( UIShowHideAnimBase anim in showHideAnimList ) {
                // Each animation reports back separately. The panel only completes once the whole
                // set has stopped.
                anim.onShowAnimOver = onOneAnimShowOver;
                anim.startShow();
                isHaveAnim = true;
            }
        }
        return isHaveAnim;
    }

    protected bool startHideAnim() {
        bool isHaveAnim = false;
        if( showHideAnimList != null ) {
            foreach( UIShowHideAnimBase anim in showHideAnimList ) {
                anim.onHideAnimOver = onOneAnimHideOver;
                anim.startHide();
                isHaveAnim = true;
            }
        }
        return isHaveAnim;
    }

    void onOneAnimShowOver(UIShowHideAnimBase showHideAnim) {
        // The animation that just finished is checked too, so it must already report not animating
        // for onShowOver to be reached.
        foreach( UIShowHideAnimBase anim in showHideAnimList ) {
            if( anim.isAnimating() ) {
                return;
            }
        }

        onShowOver();
    }

    void onOneAnimHideOver( UIShowHideAnimBase showHideAnim ) {
        foreach( UIShowHideAnimBase anim in showHideAnimList ) {
            if( anim.isAnimating() ) {
                return;
            }
        }

        onHideOver();
    }


    public virtual void onButtonDown( MyButton bt ) {        
        if( onExternalButtonDown != null ) {
            onExternalButtonDown( bt );
        }
    }

    public virtual void onButtonUp( MyButton bt ) {
        if( onExternalButtonUp != null ) {
            onExternalButtonUp( bt );
        }
    }

    public virtual void onButtonClick( MyButton bt ) {
        if( onExternalButtonClick != null ) {
            onExternalButtonClick( bt );
        }
    }

    /// <summary>
    /// The panel's forwarders are registered on each button. External handlers are read when an
    /// event fires, so they can be set after init.
    /// </summary>
    protected virtual void registerButtonEvent( MyButton bt ) {
        bt.registerButtonDownEvent( onButtonDown );
        bt.registerButtonUpEvent( onButtonUp );
        bt.registerButtonClickEvent( onButtonClick );
    }

    /// <summary>
    /// Replaces all three handlers together, and passing null clears one.
    /// </summary>
    public void registerExternalButtonEvent( 
        MyButton.ButtonEvent onClick,
        MyButton.ButtonEvent onDown,
        MyButton.ButtonEvent onUp
    ) {
        onExternalButtonClick = onClick;
        onExternalButtonDown = onDown;
        onExternalButtonUp = onUp;
    }
}
