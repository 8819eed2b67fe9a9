/*
 * Pressing B spawns a bubble shield 2 units below the player and plays its sound. A timer then
 * runs for 7 seconds, after which the shield is destroyed, the audio is stopped and B is accepted
 * again.
 */
using UnityEngine;

[System.Serializable]
public class CreateShield : MonoBehaviour
{
    public Transform player;
    public GameObject bubbleShield;
    public AudioClip bubbleSound;
    private GameObject cloneBubble;
    private bool canSpawn;
    private float timeUntilNextSpawn;
	
    public CreateShield()
    {
        canSpawn = true;
    }
	
    public void Update()
    {
        if (canSpawn && Input.GetKeyDown(KeyCode.B))
        {
            cloneBubble = (GameObject)Instantiate(bubbleShield);
            cloneBubble.transform.position = player.position + new Vector3(0, -2, 0);
            canSpawn = false;
            timeUntilNextSpawn = 0;
            audio.PlayOneShot(bubbleSound);
        }
        if (!(canSpawn))
        {
            timeUntilNextSpawn += Time.deltaTime;
        }
         
        // Before the elapsed time reaches 7 seconds, the method returns here each frame and the
        // shield stays up.
        if (!(timeUntilNextSpawn >= 7))
        {
            return;
        }
        canSpawn = true;
        GameObject.Destroy(cloneBubble);
        audio.Stop();
    }
	
    public void Main()
    {
    }
}
