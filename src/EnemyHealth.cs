/*
 * Tracks an enemy's health from ApplyDamage messages, knocks the body upward on each hit, and
 * removes the object once health reaches zero or below.
 */
using UnityEngine;

[System.Serializable]
public class EnemyHealth : MonoBehaviour {
	public int startingHealth;
	public int currentHealth;
	public NavMeshAgent agent;
	private bool isDead;

	public EnemyHealth ()
	{
		startingHealth = 100;
	}

	public void Start() {
		agent = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
		currentHealth = startingHealth;
	}

	public void Update () {
	}

	public void ApplyDamage(int damage) {
		currentHealth -= damage;
		// Each hit stops the NavMeshAgent and hands the body to physics, so the upward impulse of
		// 5 makes it hop. Starting from 100, twenty 5-point hits bring it to 0.
		agent.Stop(true);
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.AddForce (new Vector3 (0, 5, 0), ForceMode.Impulse);

		if(currentHealth <= 0) {
			Death();
		}
	}

	public void Death() {
		isDead = true;
		(GetComponent(typeof(NavMeshAgent)) as NavMeshAgent).enabled = false;
		(GetComponent(typeof(Rigidbody)) as Rigidbody).isKinematic = true;
		Destroy(gameObject, 0.0f);
	}
	
	public void OnGUI() {
		GUI.Label(new Rect(700, 100, 100, 100), "health: " + currentHealth);
	}
}
