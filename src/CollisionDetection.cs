/*
 * Catches hits a fast bullet could pass through between physics steps. Each FixedUpdate sweeps a
 * ray or sphere from the last rigidbody position to the current one, over the distance moved, and
 * hands the first hit to the bullet. reset re-bases the start point so the next sweep does not
 * span a jump.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {

    public LayerMask layerMask;

	private Rigidbody myRigidbody;
	
	private Vector3 previousPosition;

    public Bullet bulletOwner; 

    public bool isSphereCast = false; //sphere cast
    public float sphereRadius = 1.0f;


	void Awake()
	{
		myRigidbody = rigidbody;

		previousPosition = myRigidbody.position;

        if (bulletOwner == null)
        {
            bulletOwner = GetComponent<Bullet>();
        }
	}

	
	void FixedUpdate() 
    {
		Vector3 deltaPosition = myRigidbody.position - previousPosition;

        RaycastHit hitInfo;
        bool haveHit = false;

        if (!isSphereCast)
        {
            // The cast length equals the distance moved this step, so only what lies along the
            // path is tested against layerMask.
            if (Physics.Raycast(previousPosition, deltaPosition, out hitInfo, deltaPosition.magnitude, layerMask.value))
            {
                haveHit = true;
            }
        }
        else
        {
            if (Physics.SphereCast(previousPosition, sphereRadius, deltaPosition, out hitInfo, deltaPosition.magnitude, layerMask.value))
            {
                haveHit = true;
            }
        }
        
		if (haveHit)
		{
            bulletOwner.onCollision(hitInfo);
		}
	
		// Updated after every step, hit or not, so each sweep covers only one step of movement.
		previousPosition = myRigidbody.position;
	}


    public void reset()
    {
        previousPosition = myRigidbody.position;
    }
}
