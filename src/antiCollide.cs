/*
 * Stops the player dead whenever anything other than a PlayerBullet enters this trigger; the motor
 * is looked up once in Start.
 */
using UnityEngine;

[System.Serializable]
public class antiCollide : MonoBehaviour {
	private CharacterMotor motor;
	public void Start () {
		motor = GameObject.Find("/First Person Controller").GetComponent(typeof(CharacterMotor)) as CharacterMotor;
	}

	public void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag != "PlayerBullet") {
			motor.movement.velocity = new Vector3(0, 0, 0);
		}
	}
}
