/*
 * Holds a health value; its Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class SampleEnemy : MonoBehaviour
{
	public int health = 100;

	public virtual void Start () {

	}

	public virtual void Update () {

	}
}
