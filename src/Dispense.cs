using UnityEngine;

public class Dispense : MonoBehaviour {

	public Transform dispenser;
	public Transform destination;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		// Within 15 units a new dispenser is instantiated every frame, with no limit.
		if ((Vector3.Distance (destination.position, transform.position)) > 15f)
			return;


			dispense();


	}

	public void dispense(){

		Transform dispenseTarget = (Transform) Instantiate (dispenser, transform.position, transform.rotation);
	}
}
