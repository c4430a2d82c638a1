using UnityEngine;

/// <summary>
/// Base of the objects a factory hands out.
/// </summary>
public class ObjectBase : MonoBehaviour
{
    public virtual void show()
    {
        gameObject.SetActiveRecursively(true);
    }
}
