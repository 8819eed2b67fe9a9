/*
 * Broadcasts cottonGuard to the player object on a left click, when not paused and off cooldown,
 * and calls decrementBullet on the inventory.
 */
using UnityEngine;

public class shieldOn : MonoBehaviour {
	public GameObject guardOn;
	
	public int shieldCooldown = 10;
	public GameObject inventory;
	float timer = 0.0F;
	
   
	void Start () {
		// Replaces any guardOn value assigned in the Inspector.
		guardOn = GameObject.Find("First Person Controller");
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) && !((LoadOnClickPause)GameObject.Find ("Canvas").GetComponent (typeof(LoadOnClickPause))).pauseGame && !(timer > Time.time)){
			guardOn.transform.BroadcastMessage("cottonGuard");	
			timer = Time.time + shieldCooldown;
			((Inventory) inventory.GetComponent(typeof(Inventory))).decrementBullet ();
	
		}
	}
}
