using UnityEngine;

public class MyImage : UIWidget { public void setTexture(Texture t) { } }          // needs guiTexture/transform (Component)
