/*
 * Handles impacts for both player and enemy projectiles, telling them apart by tag. An EnemyBullet
 * that hits a Player or Payload applies TheDamage, and shows an impact marker from origin only for
 * the Player. A PlayerBullet that hits an Enemy shows and applies TheDamage, plus an extra effect
 * chosen by the projectile's clone name. Either case destroys the projectile, and other contacts
 * leave it alive. Start spins it with torque and takes the first Display-tagged object.
 */
using UnityEngine;
using System;

[System.Serializable]
public class stoneBullet : MonoBehaviour
{
	public int TheDamage = 100;
	public int CatDot = 3;
	public float stunDuration = 1.5f;
	public Vector3 direction;
	public GameObject damageDisplay;
	public Vector3 origin;

	public virtual void Start()
	{
		this.rigidbody.AddTorque(new Vector3(10.0f,0.0f,10.0f));

		damageDisplay = GameObject.FindGameObjectsWithTag("Display")[0];
	}

	public virtual void OnCollisionEnter(Collision info)
	{
		if(info.gameObject.tag == "Player" || info.gameObject.tag == "Payload")
		{
			if(this.gameObject.tag == "EnemyBullet")
			{
				/*
				*	Display impact
				*/

				ImpactContainer temp = new ImpactContainer(origin); // origin holds the original source of impact
				if (info.gameObject.tag == "Player") {
					damageDisplay.transform.SendMessage ("DisplayImpact", temp);
				}

				info.transform.SendMessage("ApplyDamage", TheDamage, SendMessageOptions.DontRequireReceiver);
				Destroy(gameObject);
				return;
			}
		}

		if(info.gameObject.tag == "Enemy")
		{
			if(this.gameObject.tag == "PlayerBullet")
			{
				/*
				*	Display damage and destroy
				*/
				Container temp = new Container(TheDamage, info.collider.transform, "enemy", "instant");
				damageDisplay.transform.SendMessage("DisplayDamage", temp);

				info.transform.SendMessage("ApplyDamage", TheDamage, SendMessageOptions.DontRequireReceiver);

				// Apply special effect. Stone has no special effect

				if(this.gameObject.name == "Catbullet(Clone)")
				{
					info.transform.SendMessage("dotDamage", CatDot, SendMessageOptions.DontRequireReceiver);
				}
				else if(this.gameObject.name == "goatBullet(Clone)")
				{
					info.transform.SendMessage("stun", stunDuration, SendMessageOptions.DontRequireReceiver);

				}
				else if(this.gameObject.name == "ChickenBullet(Clone)")
				{
					info.transform.SendMessage("confused", 6, SendMessageOptions.DontRequireReceiver);
				}

				Destroy(gameObject);
			}
		}
	}
	public virtual void updateOrigin(Vector3 o)
	{
		origin = o;
	}
}
