/*
 * Guides a missile along a trail of waypoints that follows its target, then homes in directly once
 * it reaches the target's launch-time position. updateTarget must be called after spawning,
 * because Update does nothing until then. Contact with a player bullet, the player or the ground
 * makes it explode.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Missle : MonoBehaviour 
{
	public GameObject target;
	public float speed = 0.5f;
	public float maxSpeed = 3.0f;
	public int TheDamage;
	public Vector3 origin;
	public GameObject damageDisplay;
	public GameObject smokeTrail;
	public GameObject explosion;
	public AudioClip explode;
	
	private bool isNotYetUpdated;
	private bool updated;
	private List<Vector3> targetPath = new List<Vector3>();
	bool isWarmedUp;
	private bool notDoneRotating;
	Vector3 warmUp;
	GameObject smoke;

	// Use this for initialization
	public virtual void Start ()
	{
		damageDisplay = GameObject.FindGameObjectsWithTag("Display")[0];
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// isNotYetUpdated is set only by updateTarget, so updated turns true on the first frame
		// after that call.
		if(isNotYetUpdated){
			updated = true;
		}
		if (updated && target == null){
			Destroy(this.gameObject);
		}
		if (updated && target != null){
			smoke.transform.position = this.transform.TransformPoint(new Vector3(0, 0, 1));
			// Reached waypoints are removed here; the move below snaps the position exactly onto a
			// waypoint when it is close, which makes this match.
			targetPath.RemoveAll(delegate(Vector3 x){return x == gameObject.transform.position;});
			if (((playerHealth)(target.GetComponent(typeof(playerHealth)))).en <= 0 || targetPath.Count == 0){
				Destroy(this.gameObject);
			}
			else{
			Vector3 destination = targetPath[0];
			Vector3 t = target.transform.position;
			Vector3 dir = Vector3.Normalize(t - this.transform.position);
			float moveSpeed = Time.deltaTime;
			// The target's position is appended every frame, so the missile follows where the
			// target has been.
			targetPath.Add(t);
			// When the front waypoint is the target's launch-time position, homing starts and
			// stays on for the rest of the flight.
			if (destination == warmUp){
				notDoneRotating = true;
			}
			if (notDoneRotating){
				origin = this.transform.position;
				Vector3 forwardAxis = this.transform.TransformDirection(Vector3.forward);
				Vector3 dirToTarget = target.transform.position - origin;
				float angle = Vector3.Angle(forwardAxis, dirToTarget);
				// Turns at most 0.05 radians per frame toward the target, so the turn rate depends
				// on frame rate, while movement is scaled by deltaTime.
				Vector3 newDir = Vector3.Normalize(Vector3.RotateTowards(forwardAxis, dirToTarget, (0.05f), 0.0f));
				this.transform.forward = newDir;
				this.transform.position = this.transform.position + Time.deltaTime * speed * (newDir);
			}
			else{
			float distFromTarget = Vector3.Distance(destination, this.transform.position);
			Vector3 moveDir = Vector3.Normalize(destination - this.transform.position);
			this.transform.forward = moveDir;
			// With speed 0.5 and a 0.02 s frame the step is 0.01, so a waypoint 0.008 away is
			// reached by snapping instead of overshooting.
			if (speed * moveSpeed < distFromTarget){
				this.transform.position = this.transform.position + Time.deltaTime * speed * (moveDir);
			}
			else{
				this.transform.position = destination;
			}
			}
			}
		}	
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("PlayerBullet"))
		{
			GameObject t;
			Destroy(gameObject);
			Destroy(other.gameObject);
			t = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(explode, transform.position);
		}
		else{
		if (other.CompareTag("Player"))
		{
			GameObject t;
			ImpactContainer impactContainer = new ImpactContainer(origin);
			damageDisplay.transform.SendMessage("DisplayImpact", impactContainer);
			other.transform.SendMessage("ApplyDamage", TheDamage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
			t = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(explode, transform.position);

		}
		else{
		if(other.CompareTag("ground")){
			GameObject t;
			Destroy(gameObject);
			t = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(explode, transform.position);
		}
		}
		}
	}

	public virtual void updateTarget(GameObject target, Vector3 upward)
	{
		this.target = target;
		// Seeds the path with a point 4 units above the launch spot, then the given upward point,
		// then the target's current position, which is also kept as warmUp.
		targetPath.Add(new Vector3(transform.position.x, transform.position.y + 4, transform.position.z));
		targetPath.Add(upward);
		warmUp = target.transform.position;
		targetPath.Add(target.transform.position);
		GameObject smoke;
		smoke = (GameObject)Instantiate(smokeTrail, this.transform.TransformPoint(new Vector3(0, 0, 1)), this.transform.rotation);
		this.smoke = smoke;
		isNotYetUpdated = true;
	}
}
