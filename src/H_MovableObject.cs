/*
 * Scrolls highway objects toward -z at their speed relative to the car; once z drops below bottom,
 * movement stops and onMoveOver runs, deactivating by default. OnEnable restarts movement when an
 * object is reused.
 */
using UnityEngine;

public class H_MovableObject : MonoBehaviour
{

    public float speed;
    public bool isMoving;

    public float bottom = -22.0f;

    public void OnEnable()
    {
        isMoving = true;
    }

    // Update is called once per frame
    public void Update()
    {
        if (isMoving)
        {
            move(transform);
            if (isMoveOver(transform))
            {
                isMoving = false;
                onMoveOver();
            }
        }
    }
    protected void move(Transform trans, float deltaMove)
    {
        trans.position += Vector3.back * deltaMove;
    }
    protected void move(Transform trans)
    {
        trans.position += Vector3.back * getDeltaMove();
    }
    protected float getDeltaMove()
    {
        // With speed_Z 30 and speed 10 the object moves 20 units per second backward; a speed
        // above the car's moves it forward.
        return (H_Car.speed_Z - speed) * Time.deltaTime;
    }
    protected bool isMoveOver(Transform trans)
    {
        return trans.position.z < bottom;
    }

    public virtual void onMoveOver()
    {
        gameObject.SetActiveRecursively(false);
    }
}
