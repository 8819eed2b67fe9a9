/*
 * Clicking the toast puts it back at initPosition's position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class Toast : MonoBehaviour {
	public Transform initPosition;
	public void Start () {
	}
	
	public void OnMouseDown () {
		transform.position = initPosition.position;
		transform.rotation = initPosition.rotation;
	}
}
