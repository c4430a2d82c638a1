using UnityEngine;

public class UIPause : UIBase { public static UIPause instance; public UIPauseGetter uiGetter; }
