/*
 * Pushes the player back out of a fire trigger and shows a warning for about four seconds.
 */
using UnityEngine;

[System.Serializable]
public class TooHot : MonoBehaviour {
	public GUIStyle style;

	private bool displayWarning;
	private float time;
	public void Start () {
	}
	
	public void Update () {
		if (displayWarning) {
			time += Time.deltaTime;
			// time builds up only while the warning shows and resets to 0 when it hides.
			if (time > 4) {
				displayWarning = false;
				time = 0;
			}
		}
	}

	public void OnTriggerEnter(Collider other){
		if (other.CompareTag("Player")){
			CharacterController controller = other.GetComponent<CharacterController>();
			Vector3 charForce = controller.velocity;
			// Only the horizontal velocity is reversed and scaled by 1.2, so (3, -2, 4) becomes
			// (-3.6, 0, -4.8).
			charForce = new Vector3(controller.velocity.x, 0, controller.velocity.z);
			CharacterMotor motor = (CharacterMotor)other.GetComponent(typeof(CharacterMotor));
			motor.SetVelocity(-charForce * 1.2f);
			displayWarning = true;
		}
	}

	public void OnGUI(){
		if (displayWarning) {
			GUI.Label(new Rect(Screen.width*0.5f-150, Screen.height*0.5f-50, 100, 100), "The fire is too hot", style);
		}
	}
}
