/*
 * Runs the win sequence when this object's trigger touches co_Farmhouse. After a half-second
 * delay, both this object and the farmhouse explode and vanish, the fire turns on, the crosshair
 * is switched off, and scene 5 is loaded additively over the current one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PayloadWin : MonoBehaviour {

	public GameObject farmFire;
	public GameObject explosionPrefab; 
	public AudioClip sound;
	public IEnumerator OnTriggerEnter(Collider collision) {
		if(collision.gameObject.name == "co_Farmhouse") {
        	(GameObject.Find("/Payload").GetComponent(typeof(payloadHealth)) as payloadHealth).immortal = true;
	        (GameObject.Find("/First Person Controller").GetComponent(typeof(playerHealth)) as playerHealth).immortal = true;
            yield return new WaitForSeconds(0.5f);

        	Instantiate(explosionPrefab, transform.position, transform.rotation);
        	AudioSource.PlayClipAtPoint(sound, transform.position);
        	Destroy(gameObject);

        	Instantiate(explosionPrefab, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
        	AudioSource.PlayClipAtPoint(sound, collision.gameObject.transform.position);
        	Destroy(collision.gameObject);
            farmFire.SetActive(true);

        	(GameObject.Find("/First Person Controller/Main Camera").GetComponent(typeof(crosshair)) as crosshair).enabled = false;
        	Application.LoadLevelAdditive(5);
    	}
	}
}
