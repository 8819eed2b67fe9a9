/*
 * Shows HUD icons for the speed and invulnerability buffs, polling their state in Update and
 * drawing them in OnGUI.
 */
using UnityEngine;

[System.Serializable]
public class buffDisplay : MonoBehaviour
{
	public GameObject invuln;
	public GameObject speed;
	public Texture2D invulnIcon;
	public Texture2D speedIcon;
	private object speedbuff;
	private object invulnbuff;
	private object slot1;
	private object slot2;
	
	public void Start ()
	{
		// The slots are fixed from the screen width in Start and stored boxed as objects; at 1920
		// wide, slot1 is 590 and slot2 is 510.
		slot1 = Screen.width * 0.5f - 370;
		slot2 = Screen.width * 0.5f - 450;
	}
	
	public void Update ()
	{
		if ((speed.GetComponent(typeof(speedBuffEffect)) as speedBuffEffect).buff)
		{
			speedbuff = true;
		}
		else
		{
			speedbuff = false;
		}
		if (invuln.activeSelf)
		{
			invulnbuff = true;
		}
		else
		{
			invulnbuff = false;
		}
	}
	
	public void OnGUI ()
	{
		if (object.Equals(speedbuff, true) && object.Equals(invulnbuff, false))
		{
			GUI.DrawTexture(new Rect((float) slot1, Screen.height - 90, 64, 64), speedIcon);
		}
		else
		{
			if (object.Equals(speedbuff, false) && object.Equals(invulnbuff, true))
			{
				GUI.DrawTexture(new Rect((float) slot1, Screen.height - 90, 64, 64), invulnIcon);
			}
			else
			{
				// With both buffs active, invulnerability takes slot1 and speed moves 80 px left
				// to slot2. Until the first Update sets the flags, nothing is drawn.
				if (object.Equals(speedbuff, true) && object.Equals(invulnbuff, true))
				{
					GUI.DrawTexture(new Rect((float) slot1, Screen.height - 90, 64, 64), invulnIcon);
					GUI.DrawTexture(new Rect((float) slot2, Screen.height - 90, 64, 64), speedIcon);
				}
			}
		}
	}
}
