using UnityEngine;

/// <summary>
/// Base of the scene singletons: instance is set in Awake and cleared in OnDestroy, so it is null
/// when no such object is in the scene.
/// </summary>
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
    public static T instance;

    protected void Awake()
    {
        // A second copy logs a warning and keeps the first one as instance.
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = (T)this;
    }

    protected void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
