using UnityEngine;

public class switchCTF : MonoBehaviour {
	public Camera tpsCamera;
	public Camera fpsCamera;
	public GameObject tpsArrow;
	public GameObject fpsArrow;
	
	/// <summary>
	/// Starts false, keeping the first-person camera that Start enables, as the displays' own
	/// toggles assume.
	/// </summary>
	private bool camSwitch = false;
	
	// Use this for initialization
	void Start () {
		fpsCamera.camera.enabled = true;
		fpsArrow.SetActive(true);
		tpsCamera.camera.enabled = false;
		tpsArrow.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(1)){
			camSwitch = !camSwitch;
			
		}
		
		// Cameras and arrows are set every frame; only one camera is enabled at a time.
		if(camSwitch){
			tpsArrow.SetActive (true);
			fpsCamera.camera.enabled = false;
			fpsArrow.SetActive(false);
			tpsCamera.camera.enabled = true;
			
		}
		else{
			fpsArrow.SetActive(true);
			fpsCamera.camera.enabled = true;
			tpsArrow.SetActive(false);
			tpsCamera.camera.enabled = false;
		}
	}
}
