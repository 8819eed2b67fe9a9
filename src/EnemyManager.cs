/*
 * Spawns AI enemies in the mode chosen by spawnMode, driven by the StartSpawn coroutine that Start
 * launches. Normal mode picks among spawn points that spawnNormal registers through AddNormalSP
 * and RemoveNormalSP, and caps live enemies at maxEnemyCount. Wave mode runs numbered waves that
 * advance on deaths reported through EnemyDeath. CTF mode fills every ctfSP point once and
 * replaces each death after a delay. Every spawned enemy receives this manager, the player and
 * survivalPlayerCheck through updateEnemy, plus payload, player and itself in its AIRig working
 * memory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RAIN.Core;

[System.Serializable]
public class EnemyManager : MonoBehaviour
{
    public SpawnType spawnMode;
    public GameObject enemyMelee;
    public GameObject enemyShoot;
    public GameObject enemyShootCTF;
    public SurvivalPlayerCheck survivalPlayerCheck;
    /// <summary>
    /// Counts enemies spawned in the current wave and is reset to 0 when a wave ends.
    /// </summary>
    private float totalEnemies;
    private bool showLabel;
    public float spawnTime = 5;
    /// <summary>
    /// Holds the current wave number, starting at 1; wave n spawns n * 5 enemies.
    /// </summary>
    private float numWaves = 1;
    public float totalWaves = 3;
    /// <summary>
    /// Counts deaths reported through EnemyDeath in the current wave; reaching numWaves * 5 ends
    /// the wave.
    /// </summary>
    private float enemyDeathCount;
    
    //normal
    public bool spawn = true;
    public bool startOfWave = true;
    public float currentEnemyCount;
    public float maxEnemyCount = 20;
    public playerHealth playerHealth;
    public GUIStyle style;
    public GameObject player;
    public GameObject payload;

    //spawn method
    private List<GameObject> normalSP = new List<GameObject>();
    public Transform[] waveSP;
    public Transform[] ctfSP;
    public Transform[] ctfENDSP;
    public Transform[] survivalSP;

    public void Start()
    {
        StartCoroutine("StartSpawn");
    }

    public IEnumerator StartSpawn()
    {
        while (spawn)
        {
            SpawnType _switch1 = spawnMode;

            if (_switch1 == SpawnType.Normal)
                {
                    // With no registered spawn point this branch does nothing and the loop only
                    // waits a frame, so Normal mode idles until a spawnNormal registers.
                    if (normalSP.Count != 0)
                    {
                        yield return StartCoroutine_Auto(NormalSpawn());
                    }
                }
            else if (_switch1 == SpawnType.Wave)
                {
                // Waves run while numWaves is at most totalWaves. With totalWaves 3, the end of
                // the third wave raises numWaves to 4, which stops the loop.
                if (!(numWaves > totalWaves))
                {
                    //start wave
                    if (startOfWave)
                    {
                        // Shows the wave label for 3 seconds before the wave's spawning begins.
                        ToggleLable();
                        yield return new WaitForSeconds(3);
                        ToggleLable();
                        startOfWave = false;
                    }
                    //Waves

                    if ((totalEnemies < numWaves * 5 && enemyDeathCount <= numWaves * 5))
                    {
                        // Each pass spawns one enemy after spawnTime until totalEnemies reaches
                        // numWaves * 5. In wave 2 that is 10 enemies, 5 seconds apart at the
                        // default spawnTime.
                        yield return new WaitForSeconds(spawnTime);
                        WaveSpawn();
                    }
                   
                    //    end of wave
                    if (enemyDeathCount >= numWaves * 5)
                    {
                        // When the wave is over, the counters reset and the next wave starts after
                        // a 5 second pause, with startOfWave bringing the label back.
                        enemyDeathCount = 0;
                        totalEnemies = 0;
                        numWaves += 1;
                        yield return new WaitForSeconds(5);
                        startOfWave = true;
                    }
                }
                else
                {
                    spawn = false;
                }
            }
            else if (_switch1 == SpawnType.CTF)
                {
                // CTF fills its spawn points once and leaves the loop; later spawns come only from
                // EnemyDeath starting CTFSpawn.
                CTFStartSpawn();
                spawn = false;
            }
            else if (_switch1 != SpawnType.Survival)
                {
                    spawn = false;
            }
            
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// A spawn point is added only if it is not already listed, since spawnNormal sends this every
    /// frame while the player is in range.
    /// </summary>
    public void AddNormalSP(GameObject spawnPoint)
    {
        var dup = false;
        var i = 0;
        for (i = 0; i < normalSP.Count; i++)
        {
            if (normalSP[i] == spawnPoint)
            {
                dup = true;
                break;
            }
        }
        if (!(dup))
        {
            normalSP.Add(spawnPoint);
        }
        
    }

    public void RemoveNormalSP(GameObject spawnPoint)
    {
        var i = 0;
        for (i = 0; i < normalSP.Count; i++)
        {
            if (normalSP[i] == spawnPoint)
            {
                normalSP.Remove(spawnPoint);
                break;
            }
        }
    }
    
    /// <summary>
    /// StartSpawn waits for this to finish, so the WaitForSeconds at the end spaces the spawns by
    /// spawnTime.
    /// </summary>
    public IEnumerator NormalSpawn()
    {
        // At the cap this returns at once without waiting, so StartSpawn rechecks every frame
        // until the count drops.
        if (!(currentEnemyCount >= maxEnemyCount))
        {
            var index = Random.Range(0, normalSP.Count);
            var clone = (GameObject)Instantiate(DecideEnemy(), normalSP[index].transform.position, normalSP[index].transform.rotation);
            ((Enemy)clone.GetComponent(typeof(Enemy))).updateEnemy(gameObject, player, survivalPlayerCheck);
            var rig = (AIRig)clone.GetComponentInChildren(typeof(AIRig));
            rig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
            rig.AI.WorkingMemory.SetItem<GameObject>("player", player);
            rig.AI.WorkingMemory.SetItem<GameObject>("myself", clone);
            EnemyCounter(1);
            yield return new WaitForSeconds(spawnTime);
        }
    }

    public void WaveSpawn()
    {
        // With playerHealth.en at or below 0, nothing spawns and totalEnemies is not increased.
        if (!(playerHealth.en > 0))
        {
            return;
        }
	    var tempWnum = Random.Range(0,waveSP.Length);
        var clone = (GameObject)Instantiate(DecideEnemy(), waveSP[tempWnum].position, waveSP[tempWnum].rotation);
        ((Enemy)clone.GetComponent(typeof(Enemy))).updateEnemy(gameObject, player, survivalPlayerCheck);
        var rig = (AIRig)clone.GetComponentInChildren(typeof(AIRig));
        rig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
        rig.AI.WorkingMemory.SetItem<GameObject>("player", player);
        rig.AI.WorkingMemory.SetItem<GameObject>("myself", clone);
        totalEnemies += 1;
    }
    
    public void CTFStartSpawn()
    {
        var i = 0;
        for (i = 0; i < ctfSP.Length; i++)
        {
            var clone = (GameObject)Instantiate(DecideEnemyCTF(), ctfSP[i].position, ctfSP[i].rotation);
            ((Enemy)clone.GetComponent(typeof(Enemy))).updateEnemy(gameObject, player, survivalPlayerCheck);
            var rig = (AIRig)clone.GetComponentInChildren(typeof(AIRig));
            rig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
            rig.AI.WorkingMemory.SetItem<GameObject>("player", player);
            rig.AI.WorkingMemory.SetItem<GameObject>("myself", clone);
        }
    }

    /// <summary>
    /// Spawns a replacement after a CTF death: it waits 20 seconds, then places one CTF enemy at a
    /// random ctfSP point.
    /// </summary>
    public IEnumerator CTFSpawn()
    {
        yield return new WaitForSeconds(20);
        var spawnPointIndex = Random.Range(0, ctfSP.Length);
        var clone = (GameObject)Instantiate(DecideEnemyCTF(), ctfSP[spawnPointIndex].position, ctfSP[spawnPointIndex].rotation);
        ((Enemy)clone.GetComponent(typeof(Enemy))).updateEnemy(gameObject, player, survivalPlayerCheck);
        var rig = (AIRig)clone.GetComponentInChildren(typeof(AIRig));
        rig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
        rig.AI.WorkingMemory.SetItem<GameObject>("player", player);
        rig.AI.WorkingMemory.SetItem<GameObject>("myself", clone);

    }
    
    /// <summary>
    /// Places one enemy at every ctfENDSP point, chosen by DecideEnemy rather than DecideEnemyCTF.
    /// </summary>
    public void CTFEndSpawn()
    {
        var i = 0;
        for (i = 0; i < ctfENDSP.Length; i++)
        {
            var clone = (GameObject)Instantiate(DecideEnemy(), ctfENDSP[i].position, ctfENDSP[i].rotation);
            ((Enemy)clone.GetComponent(typeof(Enemy))).updateEnemy(gameObject, player, survivalPlayerCheck);
            var rig = (AIRig)clone.GetComponentInChildren(typeof(AIRig));
            rig.AI.WorkingMemory.SetItem<GameObject>("payload", payload);
            rig.AI.WorkingMemory.SetItem<GameObject>("player", player);
            rig.AI.WorkingMemory.SetItem<GameObject>("myself", clone);
        }
    }

    public void ToggleLable()
    {
        showLabel = !showLabel;
    }
    
    /// <summary>
    /// Draws "WAVE n" in a 100 by 50 rectangle centred on the screen while the label is shown.
    /// </summary>
    public void OnGUI()
    {
        if (showLabel)
            GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 25, 100, 50), Boo.Lang.Runtime.RuntimeServices.op_Addition("WAVE ", numWaves), style);
    }

    /// <summary>
    /// Called for each enemy death. In Wave mode it counts toward the end of the wave, in CTF mode
    /// it schedules a CTFSpawn replacement, and other modes ignore it.
    /// </summary>
    public void EnemyDeath()
    {
        if (spawnMode == SpawnType.Wave)
            enemyDeathCount += 1;
        if (spawnMode == SpawnType.CTF)
            StartCoroutine_Auto( CTFSpawn() );
    }

    /// <summary>
    /// Any nonzero argument adds one and zero subtracts one, so the size of increase does not
    /// matter; only Normal mode tracks the count.
    /// </summary>
    public void EnemyCounter(float increase)
    {
        if (spawnMode == SpawnType.Normal)
        {
            if (increase != 0)
                currentEnemyCount += 1;
            else
                currentEnemyCount -= 1;
        }
    }

    /// <summary>
    /// Only modes other than Wave, CTF and Survival lower the live count and destroy the enemy;
    /// those three leave the object in place.
    /// </summary>
    public void DestroyEnemy(GameObject enemy)
    {
        if (spawnMode == SpawnType.Wave || spawnMode == SpawnType.CTF || spawnMode == SpawnType.Survival)
        {
                return;
        }
        currentEnemyCount -= 1;
        DestroyObject(enemy);
    }

    /// <summary>
    /// Random.Range(0, 2) with int bounds returns 0 or 1, giving an even chance of the shooting or
    /// melee prefab.
    /// </summary>
    public GameObject DecideEnemy()
    {
        if (Random.Range(0, 2) != 0)
            return enemyShoot;
        return enemyMelee;
    }

    public GameObject DecideEnemyCTF()
    {
        if (Random.Range(0, 2) != 0)
            return enemyShootCTF;
        return enemyMelee;
    }

    public void Main()
    {
    }
}
