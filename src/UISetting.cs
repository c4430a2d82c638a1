using UnityEngine;

public class UISetting : UIBase { public static UISetting instance; public ShowState showState; public enum ShowState { HIGHWAY_SETTING } }
