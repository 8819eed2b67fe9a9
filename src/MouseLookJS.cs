/*
 * Turns the object with mouse movement each frame, turning it around local y, local x or both, as
 * axes selects.
 */
using UnityEngine;

public class MouseLookJS : MonoBehaviour {
	
	public enum RotationAxes {MouseXAndY, MouseX, MouseY}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public int sensitivityX = 15;
	public int sensitivityY = 15;
	
	public int minimumX = -360;
	public int maximumX = 360;

	public int minimumY = -20;
	public int maximumY = 20;

	public int rotationY = 0;

	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY){
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

			// Pitch accumulates in an int, so each frame's change is truncated toward zero (0.9 ×
			// 15 = 13.5 adds 13). It is clamped to minimumY..maximumY and negated when applied as
			// the x angle.
			rotationY = (int)(rotationY + Input.GetAxis("Mouse Y") * sensitivityY);
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else if (axes == RotationAxes.MouseX)
			transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
		else
		{
			rotationY = (int)(rotationY + Input.GetAxis("Mouse Y") * sensitivityY);
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}
