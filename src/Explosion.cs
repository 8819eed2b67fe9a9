/*
 * Blows up a projectile at once when it touches an Enemy, otherwise delay seconds after any
 * collision, damaging and pushing the bodies within radius.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class Explosion : MonoBehaviour 
{
	public float radius;
	public float power = 10.0f;
	public float TheDamage = 10.0f;
	public int lift = 5;
	public float delay = 2.0f;
	public GameObject explosionPrefab;
	public GameObject damageDisplay;
	public Vector3 origin;
	
	// Use this for initialization
	public virtual void Start () 
	{
		damageDisplay = GameObject.FindGameObjectsWithTag("Display")[0];
	}
	
	public virtual IEnumerator OnCollisionEnter (Collision info) 
	{
		if(info.transform.tag == "Enemy"){
			explode();
		}
		yield return new WaitForSeconds(delay);
		explode();
	}
	
	public virtual void explode() 
	{
  		Vector3 explosionPos = transform.position;
  		Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
  		Instantiate(explosionPrefab, transform.position, transform.rotation);
  		// hasDamage limits a boss to one hit per explosion even when several of its parts that
  		// lack a rigidbody lie inside the sphere.
  		bool hasDamage = false;

	    foreach (Collider hit in colliders) {
        	if (hit.rigidbody) {
        		// Ammo and Payload bodies are skipped; every other rigidbody gets a damage number,
        		// ApplyDamage and a push, and TheDamage is truncated, so 12.7 deals 12.
        		if(!(hit.CompareTag("ammo")) && !(hit.CompareTag("Payload"))) {
        			Container container = new Container((int)TheDamage, hit.collider.transform, "enemy", "instant");
        			damageDisplay.transform.SendMessage ("DisplayDamage", container);
        			hit.transform.SendMessage("ApplyDamage", (int)TheDamage, SendMessageOptions.DontRequireReceiver);
            		hit.rigidbody.AddExplosionForce(power, explosionPos, radius, lift);
        		}
        	}
        	else
        		if (hit.CompareTag("Enemy") && (hit.gameObject.transform.root.gameObject.name == "Bossman")){
        			if (!hasDamage){
        				Container container = new Container((int)TheDamage, hit.collider.transform, "enemy", "instant");
            			damageDisplay.transform.SendMessage ("DisplayDamage", container);
            			hit.transform.SendMessage("ApplyDamage", (int)TheDamage, SendMessageOptions.DontRequireReceiver);
        				hasDamage = true;
        			}
        	}
        }
        Destroy (gameObject);
	}
	
	public virtual void updateOrigin(Vector3 o)
	{
		origin = o;
	}
}
