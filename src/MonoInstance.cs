using UnityEngine;

public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
