/*
 * Draws a hit-direction marker around the screen centre for 1 second per impact. DisplayImpact
 * queues an entry with its age reset. Each OnGUI pass rotates the texture about the centre by the
 * impact's bearing from the active camera and fades it with age.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ImpactContainer{
	public Vector3 _pos;
	public float _time;

	public ImpactContainer(Vector3 pos){
		_pos = pos;
	}
}

public class ImpactDisplay : MonoBehaviour {

	public Texture2D tex;
	public Camera tpsCamera;
	public Camera fpsCamera;
	private float angle; 
	private Vector2 pos;
	private Rect rect;
	private Vector2 pivot;
	private GameObject goFollow;
	private bool tpsON;
	private List<ImpactContainer> msgList = new List<ImpactContainer>();

	public ImpactDisplay(){
		pos = new Vector2 (0, 0);
	}

	// Use this for initialization
	void Start () {
		// The rectangle starts at the pivot and extends right and upward, so rotating about the
		// pivot swings the texture around the centre.
		rect = new Rect (Screen.width * 0.5f, Screen.height * 0.5f-200, 200, 200);
		pivot = new Vector2 (Screen.width * 0.5f, Screen.height * 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (1))
			tpsON = !tpsON;
	}

	public void OnGUI () {
		int size = msgList.Count;
		float timeDelta;
		int i;
		timeDelta = Time.deltaTime;
		
		// Like DDisplay, every marker is drawn, from the last, and each is removed after 1 s.
		for (i = size - 1; i >= 0; i--){
			ImpactContainer c = msgList[i];

			if (c._time > 1)
				msgList.RemoveAt (i);
			Camera cam = chooseCamera ();
			float rotationZ = (-45) + updateAngle (c._pos);
			// The matrix is restored and alpha reset to 1 after drawing, so the rotation and fade
			// apply only to this marker.
			Matrix4x4 tmp_mat = GUI.matrix; 
			GUIUtility.RotateAroundPivot(rotationZ, pivot);
			float randAlpha=1-c._time;

			Color temp_rgb = GUI.color;
			temp_rgb.a = randAlpha;
			GUI.color=temp_rgb;
			GUI.DrawTexture (rect, tex);
			GUI.matrix = tmp_mat;
			float alpha=1;
			Color rgb = GUI.color;
			rgb.a = alpha;
			GUI.color = rgb;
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

	public void DisplayImpact(ImpactContainer c){
		c._time = 0;
		msgList.Add(c);
	}

	public float updateAngle (Vector3 bulletPos) {
		Camera cam = chooseCamera ();
		Vector3 relative = cam.transform.InverseTransformPoint (bulletPos);
		
		Vector3 temp = new Vector3 (relative.x, 0, relative.z);
		Vector3 b = Vector3.Normalize (temp);
		
		//angle between forward and the vector from the camera position toward the bullet
		float arcossAngle = Vector3.Angle (new Vector3 (0, 0, 1), b);
		
		// Vector3.Angle gives 0 to 180, so impacts on the left map onto 180 to 360: an impact 90
		// degrees to the left returns 270.
		if ( relative.x < 0)
			arcossAngle = 360 - arcossAngle;
		return arcossAngle;
	}
}
