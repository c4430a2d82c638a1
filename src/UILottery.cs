using UnityEngine;

public class UILottery : UIBase { public static UILottery instance; public void freeRotate() { } }
