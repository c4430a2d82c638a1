using UnityEngine;

public class UIGameComplete : UIBase
