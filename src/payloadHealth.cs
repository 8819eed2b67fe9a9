/*
 * Holds the payload truck's health, which ApplyDamage lowers unless immortal is set, and blows the
 * truck up from Update once health reaches zero or below. OnGUI shows the number beside a truck
 * icon.
 */
using UnityEngine;

[System.Serializable]
public partial class payloadHealth : MonoBehaviour {
	
	public int payLoadHealth;
	public Texture2D truck;
	public GUIStyle style;
	public GameObject explosionPrefab; 
	public AudioClip sound;
    public AudioClip payloadDefense;
	public Transform destination;
	public bool immortal;
	public GameObject deadTruck;
	public int counter;
    public Camera tpsCamera;
    public Camera fpsCamera;

	public payloadHealth() {
		payLoadHealth = 200;
	}

	public void Start () {

}
	
	public void Update () {
        if(payLoadHealth <= 0) {
			explosion();
		}
		// counter drops once per frame, so the sound throttle depends on the frame rate.
		if(counter > 0) {
			counter--;
		}
	}
	
	public void ApplyDamage (int damage) {
        if(!immortal) {
		    payLoadHealth -= damage;
        }
        // The defense clip plays even while immortal, and then counter blocks it for 300 Update
        // frames, about 5 seconds at 60 fps. Hits in that window play no sound.
        if(counter == 0) {
            AudioSource.PlayClipAtPoint(payloadDefense, destination.position);
            counter = 300;
        }
    }

    /// <summary>
    /// The truck blows up in place and leaves deadTruck behind.
    /// </summary>
    public void explosion() {
        Instantiate(explosionPrefab, transform.position, transform.rotation);
        AudioSource.PlayClipAtPoint(sound, transform.position);
        Instantiate(deadTruck, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    public void OnGUI() {  
		GUI.Label(new Rect(Screen.width*0.5f+400, Screen.height-100, 100, 100), "" + payLoadHealth, style);
		GUI.DrawTexture(new Rect(Screen.width*0.5f+310, Screen.height-110, 80, 80), truck);
    }
}
