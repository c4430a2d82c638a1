using UnityEngine;

public class UIHead : UIBase
