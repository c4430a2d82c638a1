using UnityEngine;

public class ObjectBase : MonoBehaviour { public virtual void show() { } }
