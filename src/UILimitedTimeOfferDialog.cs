using UnityEngine;

public class UILimitedTimeOfferDialog : UIBase { public static UILimitedTimeOfferDialog instance; }
