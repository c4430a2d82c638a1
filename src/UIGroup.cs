/*
 * Collects all child widgets, including inactive ones, on Awake and forwards animation start and
 * end notifications to each of them.
 */
using UnityEngine;

public class UIGroup : MonoBehaviour {
    public UIWidget[] allWidgets;

    void Awake() {
        allWidgets = GetComponentsInChildren<UIWidget>(true);
    }

    public void onStartAnim() {
        foreach( UIWidget widget in allWidgets ) {
            widget.onStartAnim();
        }
    }

    public void onEndAnim() {
        foreach( UIWidget widget in allWidgets ) {
            widget.onEndAnim();
        }
    }
}
