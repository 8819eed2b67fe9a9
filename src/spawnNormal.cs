/*
 * Acts as a spawn point for EnemyManager. In Normal mode it registers itself through AddNormalSP
 * while the player is more than 40 and less than 60 units away, and unregisters when the player
 * leaves that band. In Survival mode it spawns one enemy at Start. Spawn is a separate loop that
 * places this component's own enemy prefab here whenever the manager is below its cap.
 */
using UnityEngine;
using System.Collections;
using RAIN.Core;

[System.Serializable]
public class spawnNormal : MonoBehaviour
{
    public EnemyManager enemyManager;
    public GameObject enemy;
    public GameObject player;
    public GameObject payload;
    public SurvivalPlayerCheck survivalPlayerCheck;
    private bool calledOnce;
    private bool spawning;
    
    public void Start()
    {
        if (enemyManager.spawnMode == SpawnType.Survival)
        {
            SurvivalSpawn();
        }
    }
	
    public void Update()
    {
        if (enemyManager.spawnMode != SpawnType.Normal)
        {
            return;
        }
        
        var d = Vector3.Distance(gameObject.transform.position, player.transform.position);
        
        // The bounds are strict, so at exactly 40 or 60 units the point counts as out of range.
        // Registration is resent every frame while in range, and AddNormalSP's duplicate check
        // keeps the list clean.
        if (!(d >= 60) && !(d <= 40))
        {
            enemyManager.SendMessage("AddNormalSP", gameObject);
            spawning = true;
        }
        else if (spawning)
        {
            // spawning ensures RemoveNormalSP is sent only once after the player leaves the range,
            // not every frame.
            enemyManager.SendMessage("RemoveNormalSP", gameObject);
            spawning = false;
        }
    }
	
    public IEnumerator Spawn()
    {
        if (calledOnce)
        {
            yield break;
        }
        // This loop never ends. At the cap it only waits a frame; otherwise it spawns, raises the
        // manager's count and waits spawnTime.
        while (true){
            
            if (!(enemyManager.currentEnemyCount >= enemyManager.maxEnemyCount))
            {
                var clone = (GameObject)Instantiate(enemy, this.transform.position, transform.rotation);
                ((Enemy)clone.GetComponent(typeof(Enemy))).updateEnemy(enemyManager.gameObject, player.gameObject, survivalPlayerCheck);
                enemyManager.SendMessage("EnemyCounter", 1);
                var rig = (AIRig)clone.GetComponentInChildren(typeof(AIRig));
                rig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
                rig.AI.WorkingMemory.SetItem<GameObject>("player", player);
                rig.AI.WorkingMemory.SetItem<GameObject>("myself", clone);
                yield return new WaitForSeconds(enemyManager.spawnTime);
            }
            yield return new WaitForEndOfFrame();
        }
    }
    
    public void SurvivalSpawn()
    {
        var clone = (GameObject)Instantiate(enemyManager.DecideEnemy(), this.transform.position, transform.rotation);
        ((Enemy)clone.GetComponent(typeof(Enemy))).updateEnemy(enemyManager.gameObject, player.gameObject, survivalPlayerCheck);
        var rig = (AIRig)clone.GetComponentInChildren(typeof(AIRig));
        rig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
        rig.AI.WorkingMemory.SetItem<GameObject>("player", player);
        rig.AI.WorkingMemory.SetItem<GameObject>("myself", clone);
    }

    public void Main()
    {
    }
}
