/*
 * Spawns one enemy at a fixed position with the spawner's rotation, then writes the payload, the
 * player and the new instance into its RAIN AI working memory under payload, player and myself.
 */
using UnityEngine;

[System.Serializable]
public class SampleSpawner : MonoBehaviour
{
	public GameObject payload;
	public GameObject player;
	public GameObject enemy;

	public virtual void Start () {
	     GameObject enemyInstance = (GameObject)Instantiate(enemy, new Vector3(8.22f,-5.2f,73.7f), transform.rotation);
	     RAIN.Core.AIRig enemyRig = (RAIN.Core.AIRig)enemyInstance.GetComponentInChildren(typeof(RAIN.Core.AIRig));
	     enemyRig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
	     enemyRig.AI.WorkingMemory.SetItem<GameObject>("player", player);
	     enemyRig.AI.WorkingMemory.SetItem<GameObject>("myself", enemyInstance);
	}

	public virtual void Update () {

	}
}
