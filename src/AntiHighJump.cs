using UnityEngine;

/// <summary>
/// Caps the motor's upward speed at maxYSpeed and its horizontal speed at maxKnockBack each frame;
/// downward speed is never limited.
/// </summary>
public class AntiHighJump : MonoBehaviour
{

	public float maxYSpeed;
	public float maxKnockBack;

	private CharacterMotor motor;

	// Use this for initialization
	void Start ()
	{
		motor = (CharacterMotor) gameObject.GetComponent (typeof(CharacterMotor));
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 movement = motor.movement.velocity;

		if (movement.y > maxYSpeed)
			motor.movement.velocity = new Vector3 (movement.x, maxYSpeed, movement.z);

		// Horizontal speed is measured without y so a fall does not trigger the knockback cap, and
		// y keeps the value that the cap above left.
		Vector3 currVelocity = new Vector3 (movement.x, 0, movement.z);
		if (currVelocity.magnitude > maxKnockBack) {
			currVelocity = Vector3.Normalize(currVelocity) * maxKnockBack;

			motor.movement.velocity = new Vector3(currVelocity.x, motor.movement.velocity.y, currVelocity.z);
		}
	}
}
