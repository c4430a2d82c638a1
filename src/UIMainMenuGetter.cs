using UnityEngine;

public class UIMainMenuGetter : MonoBehaviour { }
