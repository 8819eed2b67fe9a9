using UnityEngine;

public class BossAnimator : MonoBehaviour {

	private Animator animator;
	public Vector2 originalPos;
	public float originalMag;
	private bool isCharging;
	// Use this for initialization
	void Start () {
		animator = (Animator)GetComponentInChildren (typeof(Animator));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only stores the flag; nothing in this class reads it.
	/// </summary>
	public void updateCharging(bool isCharge){
		isCharging = isCharge;	
	}
}
