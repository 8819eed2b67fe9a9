using UnityEngine;

public class projectileLight : MonoBehaviour {

	//to create the launching point
	public GameObject projectileCrossHair;
	
	//for setting the position of the launching point.
	//speed of the launcing point moving up & down.
	public float zMovement = 6.5f;
	//for destroying the created launching point if user change weaopn
	public bool hasCreated = false;
	
	//projectile state--
	public bool hasFound = false;
	public bool hasFire = false;
	
	/// <summary>
	/// Scales the per-frame vertical move of the landing marker when the mouse moves up or down.
	/// </summary>
	public float speed = 0.002f;

	//setting for projectile launch angle
	public float maxDistance;
	private float timer;
	public float cooldown = 0.5f;
	public float angle;
	
	void Start () {
	
	}
	
	void Update () {
		GameObject landingZone = null;
		//to destroy the created crosshair
		if(!changeAmmo.cowMode){
			if(hasCreated){
				// The marker is looked up by its instantiated clone name, so renaming the prefab
				// breaks the lookup.
				landingZone = GameObject.Find ("LandingZone(Clone)");
				Destroy(landingZone);
				hasCreated = false;
				zMovement = 8.5f;
			}
		}
		//to create the crosshair & move it
		else if(changeAmmo.cowMode){
			if(hasCreated == false){
				// The marker spawns 7 units ahead and 2 up, rotated 90 degrees to lie flat.
				landingZone = (GameObject)(Instantiate(projectileCrossHair, transform.position + transform.forward * 7 + transform.up * 2 , transform.rotation));
				landingZone.transform.Rotate(90, 0, 0);
				hasCreated = true;
				}
			else{
				landingZone = GameObject.Find("LandingZone(Clone)");	
				landingZone.transform.parent = gameObject.transform;
				// Height is pinned to 2 each frame so only horizontal distance changes.
				landingZone.transform.position = new Vector3(landingZone.transform.position.x, 2, landingZone.transform.position.z);
								
				//move the crosshair up and down
				if(Input.GetAxis ("Mouse Y") > 0){
					// zMovement counts marker travel between 5 and 12, stepping 0.5 per frame
					// while the mouse moves.
					if(zMovement < 12){
						zMovement += 0.5f;
						landingZone.transform.Translate(0, Time.deltaTime *speed, 0);
					}
				}
				if(Input.GetAxis ("Mouse Y") < 0){
					if(zMovement > 5){
						zMovement -= 0.5f;
						landingZone.transform.Translate(0, - Time.deltaTime *speed, 0);
					}
				}
				
				Vector3 diff = landingZone.transform.position - transform.position;
				// Vertical offset is dropped so maxDistance is the ground distance to the marker.
				diff.y = 0;
				maxDistance = diff.magnitude;
				//setting angle for projectile
				if(Input.GetMouseButtonDown(0) && !hasFire && !(timer > Time.time)){
					// From range = v^2 sin(2a) / g, so sin(2a) = g*d/v^2; above 1 the target is
					// out of reach and 45 degrees, the longest range, is used.
					float f = (Physics.gravity.magnitude * maxDistance/43.0336f);
					if(f <= 1){
						angle = 0.5f * Mathf.Asin(Physics.gravity.magnitude * maxDistance/43.0336f);		
						angle *= Mathf.Rad2Deg;
					}else{
						angle = 45;
					}
					// A new launch is refused until the cooldown has passed.
					timer = Time.time + cooldown;
					hasFire = true;		
				}
				//finish validation
				if(hasFire == true){
					if(timer <= Time.time){
						hasFire = false;
					}
				}
			}
		}
	}
}
