using UnityEngine;

public class UIHeadGetter : MonoBehaviour { public MyButton btBack, btStore; }
