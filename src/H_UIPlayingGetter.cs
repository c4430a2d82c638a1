using UnityEngine;

public class H_UIPlayingGetter : MonoBehaviour { public MyButton btLeft, btRight, btPause, btSpeedUp, btHealthAdd, btFire; }
