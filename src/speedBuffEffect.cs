/*
 * Switches the player's CharacterMotor between fast and normal speed limits according to buff,
 * which hax sets for ten seconds.
 */
using UnityEngine;
using System.Collections;

public class speedBuffEffect : MonoBehaviour {

	public GameObject controller;
	
	//game play
	public bool buff = false;
	
	//effect
	public Texture2D speed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Writes all five limits every frame, so changes to them made elsewhere are overwritten;
		// buffed values are ten times the normal 5, 20 and 15.
		if(buff){
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxForwardSpeed = 50;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxSidewaysSpeed = 50;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxBackwardsSpeed = 50;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxGroundAcceleration = 200;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxAirAcceleration = 150;
		}else{
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxForwardSpeed = 5;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxSidewaysSpeed = 5;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxBackwardsSpeed = 5;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxGroundAcceleration = 20;
			((CharacterMotor) controller.GetComponent (typeof(CharacterMotor))).movement.maxAirAcceleration = 15;
		
		}
	}
	
	IEnumerator hax(){
		// A call while the buff is active does nothing, so the ten seconds are not extended.
		if(!buff){
			buff = true;
			yield return new WaitForSeconds(10);
			buff = false;
		}
	}
}
