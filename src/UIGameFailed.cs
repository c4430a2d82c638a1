using UnityEngine;

public class UIGameFailed : UIBase
