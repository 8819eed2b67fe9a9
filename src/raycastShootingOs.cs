/*
 * Behaviour switches on changeAmmo.cowMode. Outside cow mode, it removes any landing marker, and
 * on left click it aims at the third-person camera's centre-screen hit and passes that hit to the
 * prefabDog on the "dogs" child. In cow mode, it spawns the projectileCrossHair marker once, then
 * each frame parents it to this object, pins its height at 2 and nudges it with vertical mouse
 * movement.
 */
using UnityEngine;

[System.Serializable]
public class raycastShootingOs : MonoBehaviour
{
	public Transform Effect;
	public GameObject projectileCrossHair;
		
	public float zMovement = 4.5f; // zoom base value
	public bool  hasCreated;
	public bool hasFound;

	public float speed = 0.002f; //zoom speed

	public Camera tpsCamera;
	public Camera fpsCamera;

	
	public virtual void Update ()
	{
		RaycastHit hit = new RaycastHit();
		RaycastHit hit1 = new RaycastHit();
		GameObject go=null;
		
		
		Ray tpsRay = tpsCamera.ScreenPointToRay(new Vector3(Screen.width*0.5f, Screen.height*0.5f,0));
		Ray fpsRay = fpsCamera.ScreenPointToRay (new Vector3(Screen.width*0.5f, Screen.height*0.5f,0));
		
		Debug.DrawRay(tpsRay.origin, tpsRay.direction*10, Color.cyan);
		
		
		if(!changeAmmo.cowMode) // dog mode
		{
			if(hasCreated)
			{
				// The marker is found by the name Unity gives a clone of a prefab called
				// LandingZone, so the lookup matches only that prefab's instance.
				go = GameObject.Find("LandingZone(Clone)");
				Destroy(go);
				hasCreated = false;
			}
			if(Input.GetMouseButtonDown(0) && Physics.Raycast(tpsRay, out hit))//camera raycast
			{
				Vector3 lookHere = hit.point;
				if(hit.collider != null)
				{
					Transform dogs = this.gameObject.transform.FindChild("dogs");
					((prefabDog)dogs.gameObject.GetComponent(typeof(prefabDog))).updateTarget(hit.transform);
				}
				transform.LookAt (lookHere);
				Debug.DrawRay(transform.position, transform.forward*10, Color.red);
			}
		}
		else if(changeAmmo.cowMode)//cow mode
		{
			if(!hasCreated)
				 {
					go = (GameObject)Instantiate(projectileCrossHair,transform.position + transform.forward*3.5f + transform.up*2, transform.rotation);
					go.transform.Rotate(90,0,0);
					hasCreated = true;
				}
				else
				{
					go = GameObject.Find("LandingZone(Clone)");
					go.transform.parent = this.gameObject.transform;
					int y=2;
					Vector3 proj = go.transform.position;
					proj.y = y;
					go.transform.position = proj;
			 
					// zMovement only bounds the motion: it rises 0.5 for each frame of upward
					// mouse movement until it reaches 7, and falls until 2; e.g. from 4.5, five
					// frames reach 7.
					if(Input.GetAxis ("Mouse Y") > 0 && zMovement < 7 )
					{
						zMovement = zMovement + 0.5f;
						go.transform.Translate (0,Time.deltaTime*speed,0);
					}
					if(Input.GetAxis ("Mouse Y") < 0 && zMovement > 2 )
					{
						zMovement = zMovement - 0.5f;
						go.transform.Translate (0, -Time.deltaTime*speed ,0);
					}
					
					
				}

		}
		
	}
}
