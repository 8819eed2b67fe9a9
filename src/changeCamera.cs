/*
 * Each frame mirrors changeAmmo.cowMode into two static flags that mark which crosshair is active:
 * projectile when cowMode is true, default otherwise.
 */
using UnityEngine;

public class changeCamera : MonoBehaviour {

	public GameObject[] crossHairMode;
	public int defaultCH;
	public int projectileCH = 1;


	public static System.Object defaultCrossHair;
	public static System.Object projectileCrossHair;
		
	// Use this for initialization
	void Start () {
		SelectCrossHair (defaultCH);
	}
	
	// Update is called once per frame
	void Update () {

		if(changeAmmo.cowMode == false)
			SelectCrossHair (defaultCH);
		
		else if(changeAmmo.cowMode == true)
			SelectCrossHair (projectileCH);
	}


	public void SelectCrossHair(int index){


		// defaultCH is tested first, so equal indices select the default; an index matching
		// neither leaves both flags unchanged.
		if(index == defaultCH)
		{
			defaultCrossHair = true;
			projectileCrossHair = false;
		}

		else if(index == projectileCH)
		{
			defaultCrossHair = false;
			projectileCrossHair = true;
		}
	}

}
