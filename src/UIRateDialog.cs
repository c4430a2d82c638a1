using UnityEngine;

public class UIRateDialog : UIBase { public static UIRateDialog instance; }
