/*
 * Turns this arrow each frame toward goToNext. It aims first at wp1 if set, then at destination,
 * and once wp1 is reached with no destination it heads for @base.
 */
using UnityEngine;

[System.Serializable]
public class arrowPoint : MonoBehaviour
{
	public GameObject destination;
	public GameObject wp1;
	public GameObject goToNext;
	public Transform @base;
	public int speed = 20;
	
	public void Start ()
	{
		if (wp1 != null)
		{
			goToNext = wp1;
		}
		else
		{
			goToNext = destination;
		}
		
	}
	
	
	public void Update ()
	{
		if (wp1 == null)
		{
			if (destination != null)
			{
				goToNext = destination;
			}
			
		}
		else
		{
            if (destination == null) {
                goToNext = wp1;
            }
			// Coming within 7 units of wp1 with no destination clears wp1 and sets destination to
			// @base, so on the next frame the wp1 == null branch aims there.
			if (Vector3.Distance(wp1.transform.position, transform.position) < 7)
			{
				if (destination == null)
				{
					wp1 = null;
					destination = @base.gameObject;
				}
				else
				{
					goToNext = destination;
				}
				
			}
		}
		if (goToNext != null)
		{
			Vector3 targetDir = goToNext.transform.position - transform.position;
			float step = speed * Time.deltaTime;
			Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
			Debug.DrawRay(transform.position, newDir, Color.red);
			transform.rotation = Quaternion.LookRotation(newDir);
		}
	}
}
