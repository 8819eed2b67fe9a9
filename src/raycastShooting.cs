/*
 * On left click, turns this object toward whatever a ray from the screen centre hits. The ray
 * comes from the first-person camera by default, or from the third-person camera once a right
 * click has toggled tpsON. In dog mode, the object that was hit is passed as a target to the
 * prefabDog on the child named Scruffy.
 */
using UnityEngine;

[System.Serializable]
public class raycastShooting : MonoBehaviour
{
	public Transform Effect;
	public GameObject projectileCrossHair;
		
	public float zMovement = 4.5f;
	public bool  hasCreated;
	public bool hasFound;
	public bool hasFire;
	public float speed = 0.002f; //zoom speed	
	public float maxDistance;
	float timer = 0;
	public float cooldown = 0.5f;
	public float angle;

	public Camera tpsCamera;
	public Camera fpsCamera;
	bool tpsON;
	
	public virtual void Update ()
	{
		RaycastHit hit = new RaycastHit();
		RaycastHit hit1 = new RaycastHit();
		GameObject go=null;
		
		
		Ray tpsRay = tpsCamera.ScreenPointToRay(new Vector3(Screen.width*0.5f, Screen.height*0.5f,0));
		Ray fpsRay = fpsCamera.ScreenPointToRay (new Vector3(Screen.width*0.5f, Screen.height*0.5f,0));
		
		Debug.DrawRay(tpsRay.origin, tpsRay.direction*10, Color.cyan);
		Debug.DrawRay(fpsRay.origin, fpsRay.direction*10, Color.cyan);
		
		
		if(Input.GetMouseButtonDown(1))
		{
			tpsON = !tpsON;
		}
		if(Input.GetMouseButtonDown(0) && !((LoadOnClickPause)GameObject.Find("Canvas").GetComponent(typeof(LoadOnClickPause))).pauseGame)
		{
			// Both rays are cast, but tpsON makes the two branches exclusive, so only one camera's
			// hit aims and targets per click.
			if( Physics.Raycast(fpsRay, out hit) && tpsON == false)//camera raycast with tabbing to tps
			{
				Vector3 lookHere = hit.point;
				transform.LookAt (lookHere);

				/*
				*	Shoot dog if selected
				*/
				fireDog(hit);
			}
			if(Physics.Raycast(tpsRay, out hit) && tpsON)//camera raycast with fps in center
			{
				Vector3 lookHere = hit.point;
				transform.LookAt (lookHere);
				/*
				*	Shoot dog if selected
				*/
				fireDog(hit);

			}
			
			Debug.DrawRay(transform.position, transform.forward*10, Color.red);
		}
	}	

	public virtual void fireDog(RaycastHit target)
	{
		// Does nothing unless changeAmmo.dogMode is set; it expects a child named Scruffy that
		// carries a prefabDog.
		if(target.collider != null && changeAmmo.dogMode) // camera raycast with tabbing or center
		{
			Transform dog;
			dog = this.gameObject.transform.FindChild("Scruffy");
			((prefabDog)dog.gameObject.GetComponent(typeof(prefabDog))).updateTarget(target.transform);
		}
	}
}
