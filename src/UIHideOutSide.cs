/*
 * Hides a GUITexture while it lies outside the normalised 0..1 screen area. Each frame it tests
 * the texture's position, scale and pixel size against the screen bounds. If the texture is on
 * this object, it toggles the texture's enabled flag. Otherwise it deactivates the children while
 * keeping this object active, so Update keeps running. Start must find a texture first, because it
 * measures the pixel size relative to the screen or the render camera.
 */
using UnityEngine;

public class UIHideOutSide : MonoBehaviour {
    public Camera renderCamera;
    public GUITexture mainChildTexture;
    Vector2 relativeWidthHeight;
    bool isTextureItSelf;

    void Start() {
        // An unassigned or own texture takes the enabled-flag path, which leaves the object
        // active.
        if( mainChildTexture == null || mainChildTexture == guiTexture ) {
            mainChildTexture = guiTexture;
            isTextureItSelf = true;
        }

        if( mainChildTexture == null ) {
            if( GameController.isLogWarning ) {
                Debug.LogError( "add guitexture to " + name );
            }
            return;
        }

        if( mainChildTexture.pixelInset.width<0 || mainChildTexture.pixelInset.height<0 ) {
            if( GameController.isLogWarning ) {
                Debug.LogWarning( mainChildTexture.name + "'s  pixelInset.width or height could't < 0" );
            }
        }

        if( renderCamera == null ) {
            // For example, an inset 200 pixels wide on an 800-pixel screen gives a relative width
            // of 0.25.
            relativeWidthHeight = new Vector2( mainChildTexture.pixelInset.width / Screen.width, mainChildTexture.pixelInset.height / Screen.height );
        } else {
            relativeWidthHeight = new Vector2( mainChildTexture.pixelInset.width / renderCamera.pixelWidth, mainChildTexture.pixelInset.height / renderCamera.pixelHeight );
        }
    }


    void Update() {

        if( isInScreen() ) {
            if( isTextureItSelf ) {
                if( !mainChildTexture.enabled ) mainChildTexture.enabled = true;
            } else {
                if( !mainChildTexture.gameObject.active ) gameObject.SetActiveRecursively( true );
            }
        } else {
            if( isTextureItSelf ) {
                if( mainChildTexture.enabled ) mainChildTexture.enabled = false;
            } else {
                if( mainChildTexture.gameObject.active ) {
                    gameObject.SetActiveRecursively( false );
                    // Deactivating recursively would also stop this object's Update, so the object
                    // is reactivated on its own to keep checking and restore the children when the
                    // texture returns.
                    gameObject.active = true;
                }
            }
        }
    }

    bool isInScreen() {
        float halfWidth = mainChildTexture.transform.localScale.x * 0.5f;
        float halfHeight = mainChildTexture.transform.localScale.y * 0.5f;

        // For example, x 1.2 with zero scale puts the left edge past 1, so the texture counts as
        // off screen.
        if( mainChildTexture.transform.position.x - halfWidth > 1 || mainChildTexture.transform.position.y - halfHeight > 1 )
            return false;

        if( mainChildTexture.transform.position.x + relativeWidthHeight.x + halfWidth < 0
           || mainChildTexture.transform.position.y + relativeWidthHeight.y + halfHeight < 0
           ) {
            return false;
        }
        return true;
    }
}
