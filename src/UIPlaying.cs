using UnityEngine;

public class UIPlaying : UIBase
