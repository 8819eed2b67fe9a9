/*
 * Moves a camera rig toward target each frame with SmoothDamp on each axis, keeping targetHeight
 * above it, and eases the child Cam's local z toward camDistance. Horizontal input and the
 * turntable flag rotate the rig around its vertical axis.
 */
using UnityEngine;

[System.Serializable]
public class Gaffer_MilitaryToaster : MonoBehaviour {

	public Camera Cam;
	public float camDistance = -1f;
	public Transform target;
	public float targetHeight = 0.9f;
	public bool turntable;
	public int turnSpeed = 0;
	public float smooth = 0.3f;
	/// <summary>
	/// SmoothDamp writes each axis's current speed back into these fields, so they must keep their
	/// values between frames.
	/// </summary>
	private float xVelocity = 0f;
	private float yVelocity = 0f;
	private float zVelocity = 0f;
	private float camVelocity = 0f;

	// Use this for initialization
	public void Start () {
	}

	// Update is called once per frame
	public void Update () {
		// Input is multiplied by 10 per frame without Time.deltaTime, so the turn rate depends on
		// the frame rate.
		float hors = Input.GetAxis("Horizontal")*10;
		this.transform.Rotate(0, hors, 0);
		if (turntable) {
			transform.Rotate(Vector3.down*Time.deltaTime * turnSpeed);
			}
			
		if (target) {
			float x = Mathf.SmoothDamp(transform.position.x, target.position.x, ref xVelocity, smooth);
			Vector3 vector = transform.position;
			vector.x = x;
			transform.position = vector;
			float y  = Mathf.SmoothDamp(transform.position.y, target.position.y + targetHeight, ref yVelocity, smooth);
			Vector3 vector2 = transform.position;
			vector2.y = y;
			transform.position = vector2;
			float z = Mathf.SmoothDamp(transform.position.z, target.position.z, ref zVelocity, smooth);
			Vector3 vector3 = transform.position;
			vector3.z = z;
			transform.position = vector3;
			}

		if (Cam) {
			float new_cam = Mathf.SmoothDamp(Cam.transform.localPosition.z, camDistance, ref camVelocity, smooth * 3);
			Vector3 vector = Cam.transform.localPosition;
			vector.z = new_cam;
			Cam.transform.localPosition = vector;
			}
		}
}
