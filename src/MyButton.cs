using UnityEngine;

/// <summary>
/// A GUITexture button: a press over its rect fires the down event, the release fires the up event,
/// and a release still over the rect also fires the click event.
/// </summary>
public class MyButton : UIWidget
{
    public delegate void ButtonEvent(MyButton bt);

    public Texture texNormal;
    public ButtonState state;
    public bool isPressed;

    ButtonEvent onButtonDown;
    ButtonEvent onButtonUp;
    ButtonEvent onButtonClick;
    int pressFingerId;

    // Registering adds a handler, so a screen and a slider can both listen to the same button.
    public void registerButtonDownEvent(ButtonEvent e)
    {
        onButtonDown += e;
    }

    public void registerButtonUpEvent(ButtonEvent e)
    {
        onButtonUp += e;
    }

    public void registerButtonClickEvent(ButtonEvent e)
    {
        onButtonClick += e;
    }

    void Update()
    {
        base.Update();
        if (ignoreInput())
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only the finger that pressed the button can release it.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (!isPressed && touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
                {
                    pressFingerId = touch.fingerId;
                    onPress();
                }
                else if (isPressed && touch.fingerId == pressFingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
                {
                    onRelease(touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position));
                }
            }
        }
        else
        {
            if (!isPressed && Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition))
            {
                onPress();
            }
            else if (isPressed && Input.GetMouseButtonUp(0))
            {
                onRelease(guiTexture.HitTest(Input.mousePosition));
            }
        }
    }

    void onPress()
    {
        isPressed = true;
        setState(ButtonState.Pressed);
        if (onButtonDown != null)
        {
            onButtonDown(this);
        }
    }

    void onRelease(bool isInside)
    {
        isPressed = false;
        setState(ButtonState.Normal);
        if (onButtonUp != null)
        {
            onButtonUp(this);
        }
        if (isInside && onButtonClick != null)
        {
            onButtonClick(this);
        }
    }

    /// <summary>
    /// Drops a press left over (for example from a slider drag) and takes input again.
    /// </summary>
    public void resetState()
    {
        isPressed = false;
        isIgnoreInput = false;
        setState(ButtonState.Normal);
    }

    public void setState(ButtonState newState)
    {
        state = newState;
        if (texNormal != null)
        {
            guiTexture.texture = texNormal;
        }
    }

    public void changeMainTexture(Texture tex)
    {
        texNormal = tex;
        setState(state);
    }

    public void setAlpha(float alpha)
    {
        Color color = guiTexture.color;
        guiTexture.color = new Color(color.r, color.g, color.b, alpha);
    }
}
