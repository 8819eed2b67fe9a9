using UnityEngine;
using System.Collections;

public class showLose : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		// Waits before loading the scene with build index 4 on top of the current one.
		yield return new WaitForSeconds ((2.5f));
		Application.LoadLevelAdditive (4);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
