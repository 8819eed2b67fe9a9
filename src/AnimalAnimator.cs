/*
 * Sets the Animator's "Forward" float from how far the rigidbody moves over the X–Z plane each
 * frame. The Animator comes from this object, or else from its children. Each Update moves the
 * value 0.2 toward that movement and keeps it between 0.1 and 2.
 */
using UnityEngine;

[System.Serializable]
public class AnimalAnimator : MonoBehaviour
{

	private Animator animator;
	private Vector2 originalPos;
	private float originalMag;

	public virtual void Start ()
	{
	
		if (GetComponent(typeof(Animator)) as Animator == null)
			animator = GetComponentInChildren (typeof(Animator)) as Animator;
		else
			animator = GetComponent(typeof(Animator)) as Animator;
		originalPos = new Vector2 (((Component)rigidbody).transform.position.x, ((Component)rigidbody).transform.position.z);
		originalMag = 0;
	}
	// Update is called once per frame
	public virtual void Update ()
	{
		Vector2 newPos = new Vector2(((Component)rigidbody).transform.position.x, ((Component)rigidbody).transform.position.z);
		// Scaled by 100, so moving 0.01 units in one frame gives a magnitude of 1.
		Vector2 diff = (newPos - originalPos )*100;
		float newMag = diff.magnitude;

		if (originalMag >= newMag) {
			originalMag -= 0.2f;
			originalMag = Mathf.Max(0.1f, originalMag);
		}
		else if (originalMag < newMag) {
			originalMag += 0.2f;
			originalMag = Mathf.Min(2, originalMag);
		}

		animator.SetFloat ("Forward", originalMag);

		originalPos = newPos;

	}
}
