using UnityEngine;

public class AutoRecycler : MonoBehaviour { public float duration; }
