/*
 * On each left click, unless the game is paused, throws a projectile along this object's forward
 * axis at Speed and takes one inventory bullet. Each projectile is destroyed after 2 seconds.
 * Start pushes nearby rigidbodies with an explosion force.
 */
using UnityEngine;

[System.Serializable]
public class prefabStone : MonoBehaviour
{
	
	public Rigidbody theBullet;
	public int Speed = 20;
	
	public int radius;
	public int power = 10;
	
	public GameObject inventory;
	public bool Reloading;

	public float shootSpeed = 0.1f;
	
	public bool enoughAmmo;
	
	public Transform gun;

	public virtual void Start()
	{
		enoughAmmo = true;
		Vector3 explosionPos;
		explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
		foreach (Collider hit in colliders) 
		{
		
			if (hit && hit.rigidbody)
				hit.rigidbody.AddExplosionForce (power, explosionPos, radius, 3.0f);
		}
	}
		
	public virtual void Update ()
	{
		if(Input.GetMouseButtonDown(0) && !((LoadOnClickPause)GameObject.Find("Canvas").GetComponent(typeof(LoadOnClickPause))).pauseGame)
		{
			Rigidbody bullet = (Rigidbody)Instantiate (theBullet, transform.position, transform.rotation);
			// TransformDirection turns the local forward speed into world space, so the projectile
			// follows this object's facing.
			bullet.velocity = transform.TransformDirection(new Vector3(0,0,Speed));
			((Inventory)inventory.GetComponent(typeof(Inventory))).decrementBullet();
			
			Destroy(bullet.gameObject,2);
		}
			
	}
}
