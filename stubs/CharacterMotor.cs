// Stand-in for the Standard Assets' CharacterMotor: movement.velocity is its whole velocity. Each
// frame its horizontal part moves toward what the Horizontal and Vertical axes ask for (the max
// speeds by direction) by at most the ground acceleration (air acceleration off the floor),
// gravity pulls its vertical part down, and the object moves by it; it keeps to the floor it
// stands on and sets the CharacterController's velocity.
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
		float acceleration = transform.position.y <= floor ? movement.maxGroundAcceleration : movement.maxAirAcceleration;
		Vector3 flat = new Vector3(movement.velocity.x, 0, movement.velocity.z);
		flat = Vector3.MoveTowards(flat, walk, acceleration * dt);
		movement.velocity = new Vector3(flat.x, movement.velocity.y - movement.gravity * dt, flat.z);
		Vector3 p = transform.position + movement.velocity * dt;
		if (p.y < floor)
		{
			p.y = floor;
			movement.velocity = new Vector3(movement.velocity.x, 0, movement.velocity.z);
		}
		transform.position = p;
		CharacterController controller = GetComponent<CharacterController>();
		if (controller != null)
			controller.velocity = movement.velocity;
	}
}
