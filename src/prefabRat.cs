/*
 * On left click, unless the game is paused or enoughAmmo is false, fires a fan of numShots
 * projectiles and takes one inventory bullet. Each click also spends one of 12 magazine rounds,
 * refilling from the maxAmmo reserve when the magazine reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class prefabRat : MonoBehaviour
{
	
	public Rigidbody theBullet;
	public int Speed = 10;
	
	public GameObject inventory;
	public int radius;
	public int power = 10;
	
	public int ammo;
	public int maxAmmo;
	public bool Reloading;
	float timer = 0;
	
	public float shootSpeed = 0.1f;
	
	public bool enoughAmmo;
	
	public Transform gun;
	public int numShots = 3;
	public Rigidbody[] ratArray;
	
	public virtual void Start()
	{
		ammo = 12;
		maxAmmo = 60;
		enoughAmmo = true;
		Vector3 explosionPos;
		explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
		foreach (Collider hit in colliders) 
		{
		
			if (hit && hit.rigidbody)
				hit.rigidbody.AddExplosionForce (power, explosionPos, radius, 3.0f);
		}
		
		// Makes numShots odd and at least 3; e.g. 4 becomes 5, and 1 becomes 3.
		if (numShots / 2 * 2 == numShots) {
			numShots++;	
		}
		if (numShots < 3) {
			numShots = 3;
		}
	}
		
	public virtual void Update ()
	{
		if(Input.GetMouseButtonDown(0) && enoughAmmo && !((LoadOnClickPause)GameObject.Find("Canvas").GetComponent(typeof(LoadOnClickPause))).pauseGame)
		{

			Rigidbody bullet = null;
			for (int i = 0; i < numShots; i++) {
				// Angles start at 45 degrees and step down by 90/(numShots-1) using integer
				// division; e.g. 3 shots fly at 45, 0 and -45 degrees.
				bullet = (Rigidbody)Instantiate (theBullet, transform.position, Quaternion.AngleAxis (45 - 90/(numShots-1) *i, transform.up) * transform.rotation);

				bullet.rigidbody.AddForce(bullet.transform.forward * 1000);

				Destroy(bullet.gameObject,2);
			}
		
			((Inventory)inventory.GetComponent(typeof(Inventory))).decrementBullet();
			
			ammo--;
			if(ammo <= 0)
				AutoReload();
		}
	}
	
	public virtual void AutoReload()
	{
		// E.g. with ammo at 0 and 60 in reserve, the magazine refills to 12 and leaves 48; with
		// only 5 in reserve, it takes all 5 and the reserve drops to 0.
		if(maxAmmo - (12-ammo) >= 0)
		{
			ammo = 12;
			maxAmmo = maxAmmo - ammo;
		}
		else
		{
			ammo = maxAmmo;
			maxAmmo = 0;
		}

	}
}
