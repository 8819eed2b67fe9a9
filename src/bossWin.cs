/*
 * Detects that the root Bossman object is gone, fades the boss music out and plays a victory clip
 * once. After 3 seconds it disables the crosshair and additively loads level 5.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bossWin : MonoBehaviour
{
    private bool won;
    private bool fade;
    private AudioSource bossMusic;
    public AudioClip happyMusic;
	
    public bossWin()
    {
    }
	
    public void Start()
    {
        bossMusic = GetComponent<AudioSource>();
    }
	
    public void Update()
    {
        if (!GameObject.Find("/Bossman") && !(won))
        {
            won = true;
            fade = true;
            StartCoroutine_Auto(win());
        }
        if (won)
        {
            // Lowers the volume by 0.005 each frame, clamped at 0, so fading from full volume
            // takes 200 frames.
            bossMusic.volume = Mathf.Max(bossMusic.volume - 0.005f, 0);
        }
        // fade makes the victory clip play once, on the first frame the volume reaches 0.
        if (bossMusic.volume == 0 && fade)
        {
            AudioSource.PlayClipAtPoint(happyMusic, Vector3.zero);
            fade = false;
        }
    }

    public IEnumerator win()
    {
        yield return new WaitForSeconds(3);
        ((crosshair)GameObject.Find("/First Person Controller/Main Camera").GetComponent(typeof(crosshair))).enabled = false;
        Application.LoadLevelAdditive(5);
    }

    public void Main()
    {
    }
}
