/*
 * Draws floating damage numbers over hit objects for 1.5 seconds. DisplayDamage resets an entry's
 * age and queues it. On each GUI pass, enemy entries are coloured by type and placed above the
 * target's collider, or above boss when the target's root is named Bossman. They rise and fade as
 * they age, projected through the camera chosen by the right-click toggle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Container {
	public int _dmg;
	public Transform _transform;
	public string _type;
	public float _time;
	public string _target;

	public Container(int dmg, Transform transform, string target, string type){
		_dmg = dmg;
		_transform = transform;
		_type = type;
		_target = target;
	}

	/// <summary>
	/// An entry built here has a null _target, so OnGUI matches neither branch and only ages it
	/// until removal.
	/// </summary>
	public Container(int dmg, float time){
		_dmg = dmg;
		_time = time;
	}
}

public class DDisplay : MonoBehaviour {

	public Camera tpsCamera;
	public Camera fpsCamera;
	public GUIStyle style;
	public GameObject boss;

	private bool tpsON;
	private List<Container> msgList =  new List<Container>();

	public DDisplay(){

	}

	public void Start () {

	}

	public void Update () {
		if (Input.GetMouseButtonDown (1))
			tpsON = !tpsON;
	}

	//Public method to display
	public void DisplayDamage(Container c){
		c._time = 0;
		msgList.Add(c);
	}

	public void OnGUI () {
		int size = msgList.Count;
		float timeDelta;
		int i;
		timeDelta = Time.deltaTime;

		// Reads every entry, from the last so that removing one older than 1.5 s skips none; each
		// is aged once a frame, on the Repaint event.
		for (i = size - 1; i >= 0; i--) {
			Container c = msgList[i];

			if (c._time > 1.5f)
				msgList.RemoveAt (i);

			if(c._target == "enemy"){
				if(c._type == "instant")
					style.normal.textColor =  Color.yellow;
				else if(c._type == "dots")
					style.normal.textColor =  new Color(0.75f, 0, 0.75f, 1f);

				if (c._transform != null){
					Vector3 temp = c._transform.position;
					Camera cam = chooseCamera ();
					Vector3 relative = temp - cam.transform.position;
					float result = Vector3.Dot (cam.transform.forward, relative);
					
					if (result > 0f) {
						Vector3 displayPos = new Vector3(0,0,0);
						
						Transform curr = c._transform;
						Transform parent = c._transform;
						// Walks up to the root transform so a hit on any child of the boss is
						// recognised by the root's name.
						while(parent != null){
							curr = parent;
							parent = curr.parent;
						}
						if(curr.name == "Bossman"){
							displayPos = cam.WorldToScreenPoint (boss.transform.position + new Vector3(0, 7f, 0));
						}
						else{
							Vector3 Size = c._transform.collider.bounds.size;
							Vector3 deltaHeight = new Vector3(0, Size.y, 0);
							displayPos = cam.WorldToScreenPoint (temp + deltaHeight);
						}
						float dist = Vector3.Distance( transform.position, temp);
						// The font shrinks with distance: at 25 units it is 30 + 50/5 = 40, at 100
						// units 35.
						float size1=30+50/Mathf.Sqrt(dist);
						
						style.fontSize=(int)size1;
						Color tempColor = style.normal.textColor;
						// Over its 1.5 s life the label's alpha falls from 1.5 to 0 and it rises
						// 50 pixels; at 0.75 s alpha is 0.75 and it is 25 pixels up.
						tempColor.a = 1.5f - c._time; 
						style.normal.textColor = tempColor;
						float magnitude = 50 * (c._time/1.5f);
						// Screen y is flipped because GUI rectangles measure from the top, while
						// WorldToScreenPoint measures from the bottom.
						GUI.Label (new Rect (displayPos.x, Screen.height - displayPos.y - magnitude, 60, 60), string.Empty+ -c._dmg, style);	
					}
				}
			}
			else if(c._target == "player"){
				Vector3 displayPos = c._transform.position;
			}
			if (Event.current.type == EventType.Repaint)
				c._time += timeDelta;
		}
	}

	public Camera chooseCamera()
	{
		if(tpsON == false)
			return fpsCamera;
		else
			return tpsCamera;
	}
	
	public void direction (Vector3 fwd, Vector3 bulletPos) {
		
		Vector3 relative = transform.InverseTransformPoint(bulletPos);
		
		Vector3 b = Vector3.Normalize (new Vector3(-relative.x, 0, -relative.z));
		float result = Vector3.Dot (new Vector3(0, 0, 1), b);
		if (relative.z >= 0)
		{
			
		}
		
	}
}
