/*
 * A UIWidget whose GUITexture shows whatever texture setTexture is given.
 */
using UnityEngine;

public class MyImage : UIWidget
{
    public void setTexture(Texture tex)
    {
        guiTexture.texture = tex;
    }
}
