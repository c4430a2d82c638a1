/*
 * A horizontal slider widget. Pressing its holder button starts a drag, and while the drag lasts
 * each frame's horizontal pointer movement is scaled into screen-normalised units and added to a
 * progress value kept between 0 and 1. The pointer movement comes from the first touch's delta on
 * Android and from the mouse delta elsewhere. refreshView then moves the holder and resizes the
 * progress image from that value. postInit must run before any slide or setProgress, because it
 * measures the start position and width that both the drag maths and refreshView use. Listeners
 * get start, update and end callbacks carrying the current progress.
 */
using UnityEngine;

public class MySlider : UIWidget {
    public delegate void SliderEvent(MySlider slider,float factor);
    public SliderEvent onSlideStart;
    public SliderEvent onSlideUpdate;
    public SliderEvent onSlideEnd;

    public MyButton btHolder;
    public MyImage imgProgress;

    public float currentProgress;

    public bool isSliding;
    public Vector2 startSlidePos;
    /// <summary>
    /// Width of the progress image in screen-normalised units (pixel width times
    /// MyScreen.inverseWidth). It is the divisor in onInternalUpdateSlide, so a zero width would
    /// make each step infinite or NaN.
    /// </summary>
    public float maxSlideWidth;
    public Vector3 preMousePos;

    
    void Start() {
        btHolder.registerButtonDownEvent(onButtonDown);
    }

    public override void postInit() {
        startSlidePos = imgProgress.transform.position;
        Rect rect = imgProgress.guiTexture.pixelInset;
        // Moves the start point to the image's left edge and its vertical centre. For example, an
        // inset with y -20 and height 40 gives 0.5*40 + -20 = 0, so the centre stays at the
        // transform's height.
        startSlidePos += new Vector2( rect.x * MyScreen.inverseWidth,rect.height*0.5f*MyScreen.inverseHeight+rect.y*MyScreen.inverseHeight );
        maxSlideWidth = rect.width * MyScreen.inverseWidth;
    }

    void Update() {
        base.Update();
        if( isSliding ) {
            if( Application.platform == RuntimePlatform.Android ) {
                if( Input.touchCount > 0 ) {
                    Touch touch = Input.GetTouch( 0 );
                    if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ) { // end slide
                        onInternalEndSlide();
                    } else if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ) { // update slide
                        // The touch delta is in pixels, so it is scaled into the same units as
                        // maxSlideWidth before being applied.
                        onInternalUpdateSlide( touch.deltaPosition.x * MyScreen.inverseWidth );
                    }
                } else {
                    onInternalEndSlide();
                }
            } else {
                if( Input.GetMouseButton( 0 ) ) { // update slide
                    onInternalUpdateSlide( (Input.mousePosition - preMousePos).x * MyScreen.inverseWidth );
                    // The stored position advances after each step so the next frame measures only
                    // new movement. It is first seeded in onInternalStartSlide.
                    preMousePos = Input.mousePosition;
                }
                if( Input.GetMouseButtonUp( 0 ) ) { // end slide
                    onInternalEndSlide();
                }
            }
        }
    }

    public void setProgress( float factor ) {
        currentProgress = Mathf.Clamp01( factor );
        refreshView();
    }

    void refreshView() {
        Vector2 pos = startSlidePos + new Vector2(currentProgress * maxSlideWidth,0);
        
        btHolder.transform.position = new Vector3( pos.x,pos.y,btHolder.transform.position.z );
        // Converts the normalised width back to pixels. At progress 0.5 the image shows half of
        // the full bar.
        imgProgress.guiTexture.pixelInset = new Rect( imgProgress.guiTexture.pixelInset.x, imgProgress.guiTexture.pixelInset.y, maxSlideWidth * currentProgress * Screen.width, imgProgress.guiTexture.pixelInset.height );
    }

    void onButtonDown( MyButton bt ) {
        if( bt == btHolder ) {
            onInternalStartSlide();
        }
    }

    void onInternalStartSlide() {
        isSliding = true;
        btHolder.isIgnoreInput = true;
        if( onSlideStart!=null ){
            onSlideStart( this,currentProgress );
        }
        preMousePos = Input.mousePosition;
    }

    void onInternalUpdateSlide(float deltaPos) {
        // The delta is turned into a fraction of the bar. A move of 0.1 on a bar 0.4 wide adds
        // 0.25, and the result is then clamped to 0..1.
        currentProgress += deltaPos / maxSlideWidth;
        currentProgress = Mathf.Clamp01( currentProgress );
        refreshView();
        if( onSlideUpdate != null ) {
            onSlideUpdate( this,currentProgress );
        }
    }

    void onInternalEndSlide() {
        isSliding = false;
        btHolder.resetState();
        btHolder.setState( ButtonState.Normal );
        if( onSlideEnd != null ) {
            onSlideEnd( this,currentProgress );
        }
    }
}
