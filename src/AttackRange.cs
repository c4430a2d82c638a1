/*
 * Shows a range marker scaled uniformly to twice the given range, or hides it by disabling its
 * renderer.
 */
using UnityEngine;

public class AttackRange : MonoInstance<AttackRange> {

	void Start () {
	
	}
	
	public void show(float range)
    {
        renderer.enabled = true;
        transform.localScale = Vector3.one * range * 2f;
    }

    public void hide()
    {
        renderer.enabled = false;
    }
}
