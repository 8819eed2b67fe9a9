/*
 * On a left click, when not paused and off cooldown, broadcasts hax to the player object and calls
 * decrementBullet on the inventory.
 */
using UnityEngine;

public class speedbuff : MonoBehaviour {
	public GameObject speedBuff;
	public int speedCooldown = 11;
	public GameObject inventory;
	float timer = 0.0f;
	
	
	// Use this for initialization
	void Start () {
		speedBuff = GameObject.Find("First Person Controller");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && !((LoadOnClickPause)GameObject.Find ("Canvas").GetComponent (typeof(LoadOnClickPause))).pauseGame && !(timer > Time.time)){
			speedBuff.transform.BroadcastMessage("hax");	
			// The default of 11 outlasts the ten-second buff by one second.
			timer = Time.time + speedCooldown;
			((Inventory) inventory.GetComponent(typeof(Inventory))).decrementBullet ();
	
		}
	}
}
