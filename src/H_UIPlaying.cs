using UnityEngine;

public class H_UIPlaying : UIBase
