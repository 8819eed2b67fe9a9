/*
 * Flies toward target at speed units per second. MoveTowards lands exactly on it, so the next
 * frame's equality check destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class moveTowardsPlayer : MonoBehaviour
{
	public float speed = 20;
	public Vector3 target;
	
	public void Start ()
	{}
	
	public void Update ()
	{
		if (transform.position == target)
		{
			Destroy(gameObject);
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}
}
