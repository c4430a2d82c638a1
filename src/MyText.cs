/*
 * A text widget that colours itself through its own copy of the font material. The copy is made
 * lazily on the first colour or alpha change, so recolouring one label leaves others sharing the
 * font unchanged. updateAnim re-applies the public color field on each animation step.
 */
using UnityEngine;

public class MyText : UIWidget {
    public string text {
        get { return guiText.text; }
        set { guiText.text = value; }
    }

    public Color color;
    bool isInitMat;

    public override void onStartAnim() {
        base.onStartAnim();
    }

    public override void onEndAnim() {
        base.onEndAnim();
    }

    public override void updateAnim() {
        setColor( color );
    }

    public void setColor( Color newColor ) {
        initMat();
        guiText.material.color = newColor;
    }

    public void setAlpha( float alpha ) {
        initMat();
        Color currentColor = guiText.material.color;
        guiText.material.color = new Color( currentColor.r,currentColor.g,currentColor.b,alpha );
    }

    private void initMat() {
        if( !isInitMat ) {
            isInitMat = true;
            Material mat = new Material( guiText.font.material );
            guiText.material = mat;
        }
    }
}
