using UnityEngine;

public class UIMainMenu : UIBase { public static UIMainMenu instance; public UIMainMenuGetter uiGetter; }
