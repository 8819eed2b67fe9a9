/*
 * On left click, when the cooldown has passed and the game isn't paused, fires a projectile
 * straight ahead, plays this object's audio and takes one bullet from the inventory. Start also
 * pushes nearby rigidbodies away with an explosion force.
 */
using UnityEngine;

[System.Serializable]
public class prefabCow : MonoBehaviour
{
	
	public Rigidbody theBullet;
	public float Speed = 20.0f;
	
	public GameObject inventory;
	public bool Reloading;
	float timer = 0;	
	public bool enoughAmmo;
	public float cooldown =0.5f;
	
	public int radius;
	public int power = 10;
	
	public Transform gun;
	
	public virtual void Start()
	{
		enoughAmmo = true;
		Vector3 explosionPos;
		explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
		foreach (Collider hit in colliders) 
		{
			if (hit.rigidbody)
				hit.rigidbody.AddExplosionForce (power, explosionPos, radius, 3.0f);
		}
	}
		
	public virtual void Update ()
	{
		if(Input.GetMouseButtonDown(0) && timer <= Time.time && !((LoadOnClickPause)GameObject.Find("Canvas").GetComponent(typeof(LoadOnClickPause))).pauseGame)
		{
			Rigidbody bullet = (Rigidbody)Instantiate (theBullet, transform.position, transform.rotation);
			bullet.velocity = transform.TransformDirection(new Vector3(0,0,Speed));
			audio.Play();
			// timer holds the earliest time of the next shot; e.g. a shot at 10 s with a cooldown
			// of 0.5 blocks clicks until 10.5 s.
			timer =Time.time + cooldown;
			
			((Inventory)inventory.GetComponent(typeof(Inventory))).decrementBullet();
			Destroy(bullet.gameObject,2);
		}
	}
}
