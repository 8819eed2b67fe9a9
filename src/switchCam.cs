/*
 * Swaps between first- and third-person cameras on right click. It shows the current mode's
 * direction arrow only while the player is 15 or more units from destination. In level 3, coming
 * within 15 units clears destination, and from then on both arrows are hidden.
 */
using UnityEngine;

public class switchCam : MonoBehaviour {

	public Camera tpsCamera;
	public Camera fpsCamera;

	public GameObject tpsArrow;
	public GameObject fpsArrow;

	public Transform destination;

	private bool camSwitch;


	/// <summary>
	/// camSwitch starts false, keeping the first-person camera that Start enables, as the
	/// displays' own toggles assume.
	/// </summary>
	public switchCam(){
		camSwitch = false;
	}

	// Use this for initialization
	void Start () {
		fpsCamera.camera.enabled = true;
		fpsArrow.SetActive (true);
		tpsCamera.camera.enabled = false;
		tpsArrow.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetMouseButtonDown(1))
			camSwitch = !camSwitch;

		if (camSwitch) {
			if (destination != null) {
				if (Vector3.Distance (destination.position, transform.position) < 15)
					tpsArrow.SetActive (false);
				else
					tpsArrow.SetActive (true);
			}

			// Each branch turns off the other mode's arrow, so at most one arrow shows.
			fpsCamera.camera.enabled = false;
			fpsArrow.SetActive(false);
			tpsCamera.camera.enabled = true;
		} else {
			if (destination != null) {
				if (Vector3.Distance (destination.position, transform.position) < 15)
					fpsArrow.SetActive (false);
				else
					fpsArrow.SetActive (true);
			}

			fpsCamera.camera.enabled = true;
			tpsArrow.SetActive(false);
			tpsCamera.camera.enabled = false;
		}

		if (Application.loadedLevel == 3) {
			if (destination != null) {
				if (Vector3.Distance (destination.position, transform.position) < 15)
					destination = null;
			} else {
				fpsArrow.SetActive (false);
				tpsArrow.SetActive (false);
			}
		}

	}
}
