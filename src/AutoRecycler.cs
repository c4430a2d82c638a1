using UnityEngine;

/// <summary>
/// Hands its object back to the factory pool once duration seconds of scaled time have passed
/// since it was enabled.
/// </summary>
public class AutoRecycler : MonoBehaviour
{
    public float duration = 1f;
    public ObjectType objectType;
    private float timeFlag;

    void OnEnable()
    {
        timeFlag = 0f;
    }

    void Update()
    {
        timeFlag += Time.deltaTime;
        if (timeFlag >= duration)
        {
            MonoInstance<FactoryController>.instance.recycle(objectType, gameObject);
        }
    }
}
