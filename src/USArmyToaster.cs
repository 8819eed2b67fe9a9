/*
 * Animates a toaster that a click toggles on and off and that switches itself off after timed
 * seconds. PowerUp flips power, swaps between a self-lit and a plain diffuse shader, and
 * broadcasts SetStatus to the grill, sending true on power-off. Update eases the antenna, handle
 * and grill glow toward their on or off targets based on P1, the seconds since the last toggle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class USArmyToaster : MonoBehaviour {
	public float timed = 5;
	public bool power;
	public GameObject handle;
	public float handleStartPosition;
	public float handleStopPosition;
	public GameObject antenna;
	public float antennaStartPosition;
	public float antennaStopPosition;
	public GameObject grill;
	public Color grillColor1;
	public Color grillColor2;
	private Shader shader1;
	private Shader shader2;
	private float P1;
	private bool ejected = true;
	private float TIMER;
	
	public void Start () {
		shader1 =  Shader.Find("Diffuse");
		shader2 =  Shader.Find("Self-Illumin/Diffuse");
	}
	
	public void OnMouseDown()
	{
		TIMER = 0;
		StartCoroutine(PowerUp());
		}

	public IEnumerator PowerUp () {
		if (power) {
			transform.renderer.material.shader = shader1;
			grill.BroadcastMessage("SetStatus", true);
			yield return new WaitForSeconds(0.1f);
			// power stays true for 0.1 s after the off branch starts, so Update keeps playing the
			// on animation for that long.
			power = false;
			P1 = 0;
			TIMER = 0;
			print("Power: OFF");
		} else if (power == false) {
			grill.BroadcastMessage("SetStatus", false);
			transform.renderer.material.shader = shader2;
			power = true;
			P1 = 0;
			TIMER = 0;
			print("Power: ON");
		}
	}

	public void Update () {
		P1 += Time.deltaTime;
		if (power) {
			TIMER += Time.deltaTime;
			// Lerping from the current value with a growing t gives an ease-out that clamps at 1.
			// The handle reaches its stop and the glow finishes shifting at P1 = 2 s, and the
			// antenna at 10 s.
			float new_y = Mathf.Lerp(antenna.transform.localPosition.y, antennaStopPosition, P1/10);
			Vector3 vector = antenna.transform.localPosition;
			vector.y = new_y;
			antenna.transform.localPosition = vector;
			float handle_y  = Mathf.Lerp(handle.transform.localPosition.y, handleStopPosition, P1/2);
			Vector3 vector2 = handle.transform.localPosition;
			vector2.y = handle_y;
			handle.transform.localPosition = vector2;
			grill.renderer.material.SetColor("_Emission", Color.Lerp(grillColor1, grillColor2, P1/2));
		} else {
			float new_y  = Mathf.Lerp(antenna.transform.localPosition.y, antennaStartPosition, P1/20);
			Vector3 vector = antenna.transform.localPosition;
			vector.y = new_y;
			antenna.transform.localPosition = vector;
			float handle_y  = Mathf.Lerp(handle.transform.localPosition.y, handleStartPosition, P1*5);
			Vector3 vector2 = handle.transform.localPosition;
			vector2.y = handle_y;
			handle.transform.localPosition = vector2;
			grill.renderer.material.SetColor("_Emission", Color.Lerp(grill.renderer.material.GetColor("_Emission"), grillColor1, P1/2));
		}
		// TIMER grows only while power is on, so this automatic toggle always turns the toaster
		// off.
		if (TIMER > timed) {
			TIMER = 0;
			StartCoroutine(PowerUp());
		}
	}
}
