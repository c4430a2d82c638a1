/*
 * Scene references for the prepare screen: its play button only.
 */
using UnityEngine;

public class UIPrepareGetter : MonoBehaviour { public MyButton btPlay; }
