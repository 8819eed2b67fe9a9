/*
 * Switches which ammo object is active, chosen by name through ammoMap, and sets static cowMode
 * and dogMode flags shared by every instance.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class changeAmmo : MonoBehaviour 
{
	public GameObject[] ammo;
	public string[] ammoMap;
	[System.NonSerialized]
    public static bool cowMode = false;
    [System.NonSerialized]
    public static bool dogMode = false;
    private int prevIndex = 0;
 
	public virtual void Start () 
	{
	}
 
	// Update is called once per frame
	public virtual void Update () 
	{

	} 

	public virtual void ActivateAmmo(int index) 
	{
		// prevIndex starts at 0, so the first switch deactivates ammo[0]; selecting the current
		// index changes nothing, and an index past the array throws.
		if(index!=prevIndex) {
			ammo[prevIndex].SetActive(false);
			ammo[index].SetActive(true);
			prevIndex = index;				
		}
	}
	
	public virtual int animalToIndex(string name) 
	{
		// Returns the first matching position, and returns 0 both for an unknown name and for the
		// name at position 0.
		int index = 0;
		for (int i = 0; i < ammoMap.Length; i++) {
			if (ammoMap[i] == name){
				index = i;
				break;
			}
		}
		return index;
	}
	
	public virtual void SelectAmmo(string name) 
	{
		int index = animalToIndex(name);
		// Index 4 turns on dogMode and index 7 turns on cowMode; every other case clears both, and
		// anything outside 1 to 12, including 0, activates ammo[0].
		switch (index) {
			case 1:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(1);
				break;
			case 2:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(2);
				break;
			case 3:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(3);
				break;
			case 4:
				cowMode = false;
				dogMode = true;
				ActivateAmmo(4);				
				break;
			case 5:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(5);
				break;
			case 6:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(6);
				break;
			case 7:
				cowMode = true;
				dogMode = false;
				ActivateAmmo(7);
				break;
			case 8:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(8);
				break;
			case 9:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(9);
				break;
			case 10:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(10);
				break;
			case 11:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(11);
				break;
			case 12:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(12);
				break;
			default:
				cowMode = false;
				dogMode = false;
				ActivateAmmo(0);
				break;
		}		
	}
}
