/*
 * Aims a firing point at the object named for its target code and launches bullets along that
 * facing.
 */
using UnityEngine;

[System.Serializable]
public class enemyFire : MonoBehaviour
{
	public int target;

	public int Speed = 20;

	public Rigidbody theBullet;

	public virtual void Start () {

	}

	public virtual void Update () {
		GameObject theTarget = null;
		if(target == 1) {
	        theTarget = GameObject.Find("First Person Controller");
	    }
	    else
	        if(target == 2) {
	        theTarget = GameObject.Find("Payload");
	    }
		// Codes 1 and 2 turn toward First Person Controller or Payload by up to 100 × deltaTime
		// radians per frame; any other code, or a missing object, resets rotation to identity.
		if(target == 1 || target == 2) {
			if(theTarget!=null) {
					        Vector3 targetDir = theTarget.transform.position -
					             transform.position;
					        float step = 100 * Time.deltaTime;
					        Vector3 newDir = Vector3.RotateTowards(transform.forward,
					             targetDir, step, 0);
					        Debug.DrawRay(transform.position, newDir, Color.red);
					        transform.rotation = Quaternion.LookRotation(newDir);
					    return;
			} 
	    }
	        transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
	}

	public virtual void AIShoot(int targetType) {
	    target = targetType;
	    Rigidbody shot;
		shot = (Rigidbody)Instantiate(theBullet, transform.position, transform.rotation);
		
		// The bullet flies along the current facing, gets its spawn point through
		// stoneBullet.updateOrigin, and is destroyed after 2 seconds.
		stoneBullet changevalue = (stoneBullet)shot.GetComponent(typeof(stoneBullet));
		changevalue.updateOrigin(transform.position);
		shot.velocity = transform.TransformDirection (new Vector3 (0, 0, Speed));
		Destroy(shot.gameObject, 2);
	}
}
