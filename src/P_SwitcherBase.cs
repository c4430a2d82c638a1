/*
 * Empty virtual hooks for browsing items by index, next or previous and for toggling a feature
 * view; concrete switchers override them.
 */
using UnityEngine;

public class P_SwitcherBase : MonoBehaviour
{
    public int type;
    public virtual void onEnter() { }

    public virtual void toIndex(int index,bool needSwitchFeature) { }

    public virtual void toNext() { }

    public virtual void toLast() { }

    public virtual void showFeature() { }

    public virtual void hideFeature() { }
}
