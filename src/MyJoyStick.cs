using UnityEngine;

/// <summary>
/// An on-screen stick on this object's GUITexture: active while a press that began on it is held;
/// position is the drag from the texture's centre over half its size, each axis -1..1.
/// </summary>
public class MyJoyStick : UIWidget
{
    public bool isInActiveState;
    public Vector2 position;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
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
            position = new Vector2(Mathf.Clamp((Input.mousePosition.x - rect.center.x) * 2 / rect.width, -1, 1),
                Mathf.Clamp((Input.mousePosition.y - rect.center.y) * 2 / rect.height, -1, 1));
        }
    }
}
