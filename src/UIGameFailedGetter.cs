using UnityEngine;

public class UIGameFailedGetter : MonoBehaviour { public MyButton btExit, btContinue, btRestart; }
