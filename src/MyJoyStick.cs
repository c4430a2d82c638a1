using UnityEngine;

/// <summary>
/// An on-screen stick on this object's GUITexture: active while a press or touch that began on it
/// is held; position is the drag from the texture's centre over half its size, each axis -1..1.
/// </summary>
public class MyJoyStick : UIWidget
{
    public bool isInActiveState;
    public Vector2 position;

    int pressFingerId;

    void Update()
    {
        Vector2 pos = Input.mousePosition;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only the finger that pressed the stick moves and releases it.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (!isInActiveState && touch.phase == TouchPhase.Began && !ignoreInput() && guiTexture.HitTest(touch.position))
                {
                    pressFingerId = touch.fingerId;
                    isInActiveState = true;
                }
                if (isInActiveState && touch.fingerId == pressFingerId)
                {
                    isInActiveState = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
                    pos = touch.position;
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            isInActiveState = !ignoreInput() && guiTexture.HitTest(Input.mousePosition);
        }
        else if (!Input.GetMouseButton(0))
        {
            isInActiveState = false;
        }

        position = Vector2.zero;
        if (isInActiveState)
        {
            Rect rect = guiTexture.GetScreenRect();
            position = new Vector2(Mathf.Clamp((pos.x - rect.center.x) * 2 / rect.width, -1, 1),
                Mathf.Clamp((pos.y - rect.center.y) * 2 / rect.height, -1, 1));
        }
    }

    /// <summary>
    /// Update stops with the hidden HUD, so a stick held then lets go here.
    /// </summary>
    public override void onHide()
    {
        isInActiveState = false;
    }
}
