/*
 * Holds an escaped flag handed to each spawned enemy through updateEnemy.
 */
using UnityEngine;

[System.Serializable]
public class SurvivalPlayerCheck : MonoBehaviour
{
    public bool escaped = false;
	
    public void Start()
    {
    }
	
    public void Update()
    {
    }
	
    public void Main()
    {
    }
}
