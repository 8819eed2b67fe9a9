/*
 * Homing projectile that stays idle until updateTarget gives it a target. After that, each Update
 * casts a ray toward the target: if the ray hits the target, the bullet flies straight at it; if
 * it hits something else, the bullet flies to the oldest recorded target position, retracing the
 * target's path. It destroys itself when the target is gone, when its waypoints run out, when a
 * target not named Bossman has Enemy health of 0 or less, or when it strikes an Enemy-tagged
 * collider after sending damage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class dogBullet : MonoBehaviour
{
	public GameObject target;
	public float speed = 0.5f;
	public float maxSpeed = 3;
	public GameObject damageDisplay;
	public Vector3 origin;
	public int TheDamage;
	private bool isNotYetUpdated;
	private bool updated;

	private List<Vector3> targetPath = new List<Vector3>();

	public virtual void Start()
	{
		damageDisplay = GameObject.FindGameObjectsWithTag("Display")[0];
	}

	public virtual void Update()
	{
		if(isNotYetUpdated)
			updated = true;

		if(updated && target == null)
		{
			//if the target dies without the bullet hit, destroy the bullet
			Destroy(gameObject);
		}
		else if(updated && target != null)
		{
			// Drops waypoints the bullet is standing on (Vector3 == compares with a small
			// tolerance), so each one is discarded after the bullet snaps onto it.
			targetPath.RemoveAll(x => x == transform.position);
			if(targetPath.Count == 0)
			{
				Destroy(gameObject);
			}
			else if(target.name != "Bossman" && (target.GetComponent(typeof(Enemy)) as Enemy).health <= 0)
			{
				Destroy(gameObject);
			}
			else
			{
				/*	
				*	Update destination
				*/
				Vector3 destination = targetPath[0];
				Vector3 targetPos = target.transform.position;
				Vector3 playerPos = transform.position;
				Vector3 direction = Vector3.Normalize(targetPos - playerPos);
				float timeSample = Time.deltaTime;

				// The target's position is recorded every frame, building the trail that is
				// followed while the target is out of sight.
				targetPath.Add(targetPos);

				/*
				*	Check if we can directly see the target
				*/

				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(transform.position, direction, out hit))
				{
					if(hit.collider.gameObject == target)
					{
						float targetDistance = Vector3.Distance(targetPos, transform.position);
						transform.forward = direction;

						// Snaps onto the target when this frame's step would overshoot; e.g. at
						// speed 0.5 and a 0.02 s frame, the step is 0.01 units.
						if(speed* timeSample < targetDistance)
						{
							transform.position = transform.position + timeSample * speed * direction;
						}
						else
						{
							transform.position = targetPos;
						}

						// While the target is in sight, the trail collapses to its current
						// position, so losing sight later starts from there.
						targetPath = new List<Vector3>();
						targetPath.Add(targetPos);
					}
					else
					{
						/*
						*	Path finding
						*/
						float distance = Vector3.Distance(destination, transform.position);						
						direction = Vector3.Normalize(destination - playerPos);
						transform.forward = direction;

						if(speed* timeSample < distance)
						{
							transform.position = transform.position + Time.deltaTime * speed * direction;
						}
						else
						{
							transform.position = destination;
						}
					}
				}
			}
		}
	}

	public virtual void OnCollisionEnter(Collision info)
	{
		if (info.collider.CompareTag("Enemy"))
		{
			Container temp = new Container(TheDamage, info.collider.transform, "enemy", "instant");
			damageDisplay.transform.SendMessage("DisplayDamage", temp);

			info.transform.SendMessage("ApplyDamage", TheDamage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}

	public virtual void updateTarget(GameObject target)
	{
		this.target = target;
		targetPath.Add(target.transform.position);
		isNotYetUpdated = true;
	}
}
