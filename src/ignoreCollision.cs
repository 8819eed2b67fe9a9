/*
 * Turns this object's disabled collider back on once nothing overlaps a sphere of the given radius
 * around it.
 */
using UnityEngine;

[System.Serializable]
public class ignoreCollision : MonoBehaviour
{
	public float radius = 0.051f;
		
	public virtual void Update() 
	{
		if (!this.collider.enabled && !Physics.CheckSphere(transform.position, radius)) 
			this.collider.enabled = true;
	}

	public ignoreCollision () {}
}
