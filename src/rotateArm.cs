/*
 * Pitches this object by vertical mouse movement within set limits.
 */
using UnityEngine;

public class rotateArm : MonoBehaviour {

	public int speed = 20;
	public int minimumY = -45;
	public int maximumY = 90;
	
	public int rotationY;
	
	void Start () {
	
	}
	
	void Update () {
		// Casting to int drops fractions, so a 10 + 0.8 step stays at 10.
		rotationY = (int)(rotationY + Input.GetAxis("Mouse Y") *speed);
		rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
	}
}
