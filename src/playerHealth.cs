/*
 * Tracks the player's health in en, draws it beside a heart icon, and floats red damage numbers
 * that rise and fade. ApplyDamage subtracts damage, queues a message and spawns diePrefab once en
 * reaches zero, unless immortal is set; cottonGuard sets immortal while the cotton object shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class playerHealth : MonoBehaviour {
	public int en = 100;
	public Texture2D heart;
	public GUIStyle style;
	public GameObject diePrefab;
	
	public Camera tpsCamera;
	public Camera fpsCamera;
	public Camera deathCamera;
	
	public bool isDead = false;
	public bool immortal = false;
	
	public GameObject cotton;
	
	//damage messages
	private List<Container> msgList = new List<Container>();
	
	
    void Start () {

    }

    void Update () {
		if(!cotton.activeSelf && en > 100)
			en--;
    }
	
	IEnumerator cottonGuard(){
		cotton.SetActive(true);
		immortal = true;
		int hot =0;
		// Twenty half-second passes make ten seconds, healing one point each but stopping at 100.
		while(hot < 20){
			if(en < 100)
				en++;
			yield return new WaitForSeconds(0.5f);
			hot++;
		}
		// While the Stage Clear object exists, immortal stays set after the guard ends.
		if(GameObject.Find ("/Canvas/Stage Clear") == null){
			immortal = false;
		}
		cotton.SetActive(false);
	}
	
	IEnumerator ApplyDamage(int damage){
		if(!immortal){
			en -= damage;
			msgList.Insert(msgList.Count, new Container(-damage, 0));
			if(en <= 0){
				GameObject tempDie = (GameObject) Instantiate (diePrefab, transform.position, transform.rotation);
			}
		}
		yield break;
	}
	
	void OnGUI(){
		if (!isDead){
		GUI.Label(new Rect (Screen.width*0.5f -200, Screen.height - 100, 100, 100), en +"", style);
		
		
		GUI.DrawTexture (new Rect (Screen.width*0.5f -300, Screen.height - 100, 75, 75), heart);
		
		
		// Every message is read, from the last, so that removing one over one second old skips
		// none; each is aged once a frame, on the Repaint event.
		int len = msgList.Count;
		float dTime = Time.deltaTime;
		for(int i = len - 1; i >= 0; i--){
			Container c = msgList[i];
			if(c._time > 1){
				msgList.RemoveAt(i);
			}

			style.normal.textColor = Color.red;
			Color fade = style.normal.textColor;
			// Alpha falls from 1.5 to 0.5 over a message's one-second life; at _time 0.75 the
			// label sits 25 pixels higher.
			fade.a = 1.5f - c._time;
			style.normal.textColor = fade;
			float moveUp = 50 * (c._time/1.5f);
			GUI.Label (new Rect (Screen.width*0.5f - 200, Screen.height - 130 - moveUp, 100, 100), "" + -c._dmg, style);
			if (Event.current.type == EventType.Repaint)
				c._time += dTime;
			
		}
		
		// Resets the shared style so its next use is not red.
		style.normal.textColor = Color.white;
		}
	}
}
