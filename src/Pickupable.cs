/*
 * Turns this object's Halo component on while a collider tagged inventory is inside its trigger,
 * and off when it leaves.
 */
using UnityEngine;

public class Pickupable : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.CompareTag("inventory"))
        {
            Behaviour halo = (Behaviour)GetComponent("Halo");

            halo.enabled = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.CompareTag("inventory"))
        {
            Behaviour halo = (Behaviour)GetComponent("Halo");

            halo.enabled = false;
        }
    }
}
