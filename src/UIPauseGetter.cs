/*
 * Scene references for the pause screen's four buttons.
 */
using UnityEngine;

public class UIPauseGetter : MonoBehaviour { public MyButton btResume, btRestart, btQuit, btOption; }
