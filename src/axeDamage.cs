/*
 * Swings an axe at whatever a 3-unit forward ray, cast from 1.1 above the pivot, hits, and deals 5
 * damage through ApplyDamage after a half-second wind-up.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class axeDamage : MonoBehaviour
{
	private Animator animator;
	public float timer;
	public float cooldown = 2.0f;
	public AudioClip axeSlash;

	public void Start ()
	{
		animator = GetComponentInChildren(typeof(Animator)) as Animator;
	}

	public void Update ()
	{
	}
	
	/// <summary>
	/// As an iterator, this does nothing unless run with StartCoroutine; the target is fixed by the
	/// raycast before the wait.
	/// </summary>
	public IEnumerator attackDamage ()
	{
		RaycastHit hit = new RaycastHit ();
		Vector3 rayOrigin = new Vector3 (transform.position.x, transform.position.y + 1.1f, transform.position.z);

		if (Physics.Raycast (rayOrigin, transform.TransformDirection (Vector3.forward), out hit, 3)) {
			animator.SetTrigger ("Melee");
			yield return new WaitForSeconds (0.5f);
			AudioSource.PlayClipAtPoint (axeSlash, transform.position);
			if (hit.collider != null) {							
				hit.transform.SendMessage ("ApplyDamage", 5, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
