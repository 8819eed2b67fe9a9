/*
 * Drives a projectile along the ground; on hitting a regular enemy it shoves that enemy hard and
 * marks it a bullet, so Enemy's collision handler damages whatever it slams into.
 */
using UnityEngine;

[System.Serializable]
public class KnockBack : MonoBehaviour 
{
	public int speed = 10;
	public int removeHorse = 2;
	public int TheDamage = 10;
	public GameObject damageDisplay;
	private float distToGround;
	
	// Use this for initialization
	public virtual void Start () 
	{
		damageDisplay = GameObject.FindGameObjectsWithTag("Display")[0];
		distToGround = collider.bounds.extents.y;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// While grounded, the forward vector loses its vertical part and the body moves at 20
		// units per second along it.
		if(IsGrounded()) {
			Vector3 currentDirection = transform.forward;
	    	Vector3 yOffset = new Vector3(currentDirection.x,0,currentDirection.z);
	    	transform.forward = yOffset;
	    	rigidbody.velocity = transform.forward*20;
	    }
	}

	public virtual void OnCollisionEnter (Collision info) 
	{
		if(info.transform.CompareTag("Enemy")){
			if (info.transform.root.gameObject.name != "Bossman"){
				((Enemy)(info.gameObject.GetComponent(typeof(
					Enemy)))).setBulletState(true);
				Vector3 forceToApply = transform.forward * (80000);
				info.rigidbody.AddForce(forceToApply);
			}
			Container container = new Container(TheDamage,
		info.collider.transform, "enemy",
		"instant");
			damageDisplay.transform.SendMessage ("DisplayDamage", container);
			Destroy(gameObject);
		}
	}

	public virtual bool IsGrounded() 
	{
    	// The ray reaches 0.1 past the collider's half-height, measured down from the object's
    	// position.
    	return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
	}
}
