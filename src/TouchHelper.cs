using UnityEngine;

/// <summary>
/// Locks each finger whose touch begins on a widget (a button or the stick) of the screen shown,
/// until that finger is released, so holding a button never turns the camera.
/// </summary>
public class TouchHelper : MonoInstance<TouchHelper>
{
    /// <summary>
    /// One flag per finger id 0..10, the ids CameraController tracks.
    /// </summary>
    bool[] touchLockFlags = new bool[11];

    public bool isTouchLocked(int fingerId)
    {
        return touchLockFlags[fingerId];
    }

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.fingerId < 0 || touch.fingerId > 10)
            {
                continue;
            }

            if (touch.phase == TouchPhase.Began)
            {
                touchLockFlags[touch.fingerId] = isOnButton(touch.position);
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                touchLockFlags[touch.fingerId] = false;
            }
        }
    }

    bool isOnButton(Vector2 pos)
    {
        UIBase ui = MonoInstance<UISwitcher>.instance.getCurrentUI(true);
        if (ui != null && ui.allWidgets != null)
        {
            foreach (UIWidget widget in ui.allWidgets)
            {
                if (widget.guiTexture != null && widget.guiTexture.HitTest(pos))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
