/*
 * Darkens and re-textures whatever stays inside this trigger, and starts smoke once it is dark
 * enough. While status is set, it pushes that body upward and spins it. USArmyToaster broadcasts
 * SetStatus true to its grill when the power goes off, so the push comes at power-off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Eject : MonoBehaviour {
	public Texture2D[] toastBurnTex;
	public float EjectPower;
	public ParticleEmitter burnSmoke;
	private bool status = false;
	private float BurnLevel;

	public void Start () {
		status = false;
	}
	
	public void SetStatus (bool param) {
		status = param;
	}

	public IEnumerator OnTriggerStay (Collider other) {
		// Each call subtracts the whole running BurnLevel again, so the object darkens faster the
		// longer it stays inside.
		BurnLevel +=  Time.deltaTime/12000;
		if (other.renderer) {
			other.renderer.material.color = other.renderer.material.color - new Color(BurnLevel, BurnLevel, BurnLevel);
			if (other.renderer.material.color.r >= 0.8f) {
				} else if (other.renderer.material.color.r > 0.6f) {
					// toastBurnTex needs at least three entries, and a red value of exactly 0.6
					// changes no texture.
					other.renderer.material.mainTexture = toastBurnTex[1];
				} else {
					if (other.renderer.material.color.r < 0.6f) {
						other.renderer.material.mainTexture = toastBurnTex[2];
						}
								}
			if (other.renderer.material.color.r < 0.4f) {
				burnSmoke.emit = true;
				}
			}		
		if (status)
			{
				print("EJECT");
			if (other.attachedRigidbody){
				other.attachedRigidbody.AddForce(0, EjectPower, 0);		
				yield return new WaitForSeconds(0.25f);
				other.attachedRigidbody.AddTorque(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));
				BurnLevel = 0;
				burnSmoke.emit = false;
				}
			}
	}
}
