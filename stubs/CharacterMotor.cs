// Stand-in for the Standard Assets' CharacterMotor: each frame it moves its object by the
// Horizontal and Vertical axes at the max speeds, plus movement.velocity, which gravity pulls
// down and ground acceleration slows; it keeps to the floor it stands on and sets the
// CharacterController's velocity.
using UnityEngine;

public class CharacterMotorMovement
{
	public float maxForwardSpeed = 5;
	public float maxSidewaysSpeed = 5;
	public float maxBackwardsSpeed = 5;
	public float maxGroundAcceleration = 20;
	public float maxAirAcceleration = 15;
	public float gravity = 20;
	public Vector3 velocity;
}

public class CharacterMotor : MonoBehaviour
{
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	private float floor;

	void Start() { floor = transform.position.y; }

	public void SetVelocity(Vector3 velocity) { movement.velocity = velocity; }

	void Update()
	{
		float dt = Time.deltaTime;
		float h = Input.GetAxis("Horizontal"), v = Input.GetAxis("Vertical");
		Vector3 walk = transform.TransformDirection(new Vector3(h * movement.maxSidewaysSpeed, 0,
			v * (v > 0 ? movement.maxForwardSpeed : movement.maxBackwardsSpeed)));
		walk.y = 0;
		Vector3 flat = new Vector3(movement.velocity.x, 0, movement.velocity.z);
		flat = Vector3.MoveTowards(flat, Vector3.zero, movement.maxGroundAcceleration * dt);
		movement.velocity = new Vector3(flat.x, movement.velocity.y - movement.gravity * dt, flat.z);
		Vector3 total = walk + movement.velocity;
		Vector3 p = transform.position + total * dt;
		if (p.y < floor)
		{
			p.y = floor;
			movement.velocity = new Vector3(movement.velocity.x, 0, movement.velocity.z);
			total.y = 0;
		}
		transform.position = p;
		CharacterController controller = GetComponent<CharacterController>();
		if (controller != null)
			controller.velocity = total;
	}
}
