/*
 * Keeps a camera from clipping through geometry and fades the player's model while the trigger is
 * touching something. Each frame it finds the world positions of two configured local points by
 * moving this transform to each in turn. While a trigger contact is active, it casts a ray between
 * them and puts the camera at the hit point. Otherwise it restores the camera's local position and
 * full opacity.
 */
using UnityEngine;

public class antiClipping : MonoBehaviour {

	public Camera theCamera;
	public float orPosX;
	public float orPosY;
	public float orPosZ;
	public float goPosX;
	public float goPosY;
	public float goPosZ;
	public float offset;
	public GameObject player;
	public float time;

	private bool isCollide = false;
	private float dist;
	private Vector3 originalPos;
	private Vector3 goToPos;

	private bool isGoToDone = true;
	private bool isOrgDone = true;
	private float speed;
	
	void Start () {
		originalPos = new Vector3 (orPosX, orPosY, orPosZ);
		goToPos = new Vector3 (goPosX, goPosY, goPosZ);
		dist = Vector3.Distance (originalPos, goToPos);
		speed = dist / time;
	}

	void Update () {
		// The transform is moved to each local point only to read its world position, and it ends
		// the step at originalPos.
		transform.localPosition = originalPos + new Vector3(offset,0,0);
		Vector3 worldOriginalPos = transform.position;

		transform.localPosition = goToPos;
		Vector3 worldGoalPos = transform.position;
		
		transform.localPosition = originalPos;

		Vector3 directionTowardCam = worldGoalPos-worldOriginalPos;
		RaycastHit hit = new RaycastHit ();
		
		if(isCollide){
			Debug.DrawRay (worldOriginalPos, directionTowardCam, Color.red);
			if(Physics.Raycast(worldOriginalPos, directionTowardCam,out hit, dist)){
				Vector3 interceptionPoint = hit.point;
				theCamera.camera.transform.position = interceptionPoint;
				theCamera.camera.transform.localPosition = theCamera.camera.transform.localPosition - new Vector3(0.1f,0,0);
				
			}
			setAllAlpha(0.1f);
		}
		else{
			setAllAlpha(1);
			theCamera.camera.transform.localPosition  = originalPos;
		}
	}

	void OnTriggerEnter(){
		Debug.Log ("cam collide");
		isCollide = true;
	}

	void OnTriggerExit(){
		Debug.Log ("cam left");
		isCollide = false;
	}

	public void setAllAlpha(float alpha){
		// Only the player's third child and its descendants are faded; setAlpha recurses through
		// every level.
		Transform tf = player.transform.GetChild (2);
		setAlpha (tf, alpha);
	}

	 public void setAlpha(Transform a, float alpha){
		int childCount = a.childCount;
		int i;

		if ((Renderer)a.GetComponent (typeof(Renderer)) != null) {
			a.renderer.material.color = a.renderer.material.color = new Color (a.renderer.material.color.r, a.renderer.material.color.g, a.renderer.material.color.b, alpha);
		}
		
		if (childCount == 0)
			return;

		for (i=0; i<childCount; i++)
			setAlpha (a.GetChild(i), alpha);
	}
}
