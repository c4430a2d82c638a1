using UnityEngine;

public class UIPrepare : UIBase { public static UIPrepare instance; public UIPrepareGetter uiGetter; }
