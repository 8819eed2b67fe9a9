/*
 * Places animal prefabs on scene spawn points and restores them after pickups. Start fills every
 * point of each kind and names each instance after its kind, and PickedUp later switches on that
 * name to choose the prefab. Outside Survival mode, a picked-up animal reappears at its own
 * position after spawnTime seconds through the Spawn coroutine. In Survival mode, PickedUp moves
 * the spawn point nearest the pickup to the front of that kind's array and bumps the kind's count.
 * RespawnAnimals then refills just those front points and clears the counts.
 */
using UnityEngine;
using System.Collections;

public class AnimalManager : MonoBehaviour
{

	/// <summary>
	/// Delay in seconds before a non-Survival respawn; the int is widened to float for
	/// WaitForSeconds.
	/// </summary>
	public int spawnTime = 10;

    /// <summary>
    /// One array of spawn points per kind; in Survival mode Vacate reorders these arrays in place,
    /// so their order changes during play.
    /// </summary>
    public Transform[] frogSP;
    public Transform[] cowSP;
    public Transform[] dogSP;
    public Transform[] ratSP;
    public Transform[] horseSP;
    public Transform[] goatSP;
    public Transform[] sheepSP;
    public Transform[] catSP;
    public Transform[] chickenSP;
    public Transform[] bullSP;

    public GameObject frog;
    public GameObject cow;
    public GameObject dog;
    public GameObject rat;
    public GameObject horse;
    public GameObject goat;
    public GameObject sheep;
    public GameObject cat;
    public GameObject chicken;
    public GameObject bull;

    /// <summary>
    /// Used only in Survival mode: how many points of a kind were vacated since the last
    /// RespawnAnimals, which is also the slot Vacate fills next. After two frog pickups frogCount
    /// is 2, and frogSP[0] and frogSP[1] are the points to refill.
    /// </summary>
    public int frogCount;
    public int cowCount;
    public int dogCount;
    public int ratCount;
    public int horseCount;
    public int goatCount;
    public int sheepCount;
    public int catCount;
    public int chickenCount;
    public int bullCount;

    public bool startOfGame = true;

    public EnemyManager enemyManager;

    /// <summary>
    /// Spawns one animal on every point, kind by kind; an empty array spawns nothing for that kind.
    /// </summary>
    public void Start()
    {
        for (int i = 0; i < frogSP.Length; i++)
        {
            StartingSpawn(frogSP[i], "frog", frog);
        }

        for (int i = 0; i < cowSP.Length; i++)
        {
            StartingSpawn(cowSP[i], "cow", cow);
        }

        for (int i = 0; i < dogSP.Length; i++)
        {
            StartingSpawn(dogSP[i], "dog", dog);
        }

        for (int i = 0; i < ratSP.Length; i++)
        {
            StartingSpawn(ratSP[i], "rat", rat);
        }

        for (int i = 0; i < horseSP.Length; i++)
        {
            StartingSpawn(horseSP[i], "horse", horse);
        }

        for (int i = 0; i < goatSP.Length; i++)
        {
            StartingSpawn(goatSP[i], "goat", goat);
        }

        for (int i = 0; i < sheepSP.Length; i++)
        {
            StartingSpawn(sheepSP[i], "sheep", sheep);
        }

        for (int i = 0; i < catSP.Length; i++)
        {
            StartingSpawn(catSP[i], "cat", cat);
        }

        for (int i = 0; i < chickenSP.Length; i++)
        {
            StartingSpawn(chickenSP[i], "chicken", chicken);
        }

        for (int i = 0; i < bullSP.Length; i++)
        {
            StartingSpawn(bullSP[i], "bull", bull);
        }

        startOfGame = false;
    }

    void StartingSpawn(Transform ammoTransform, string ammoName, GameObject npc)
    {
        // The name set here is the key that PickedUp and Spawn switch on, so it must match their
        // case labels exactly.
        GameObject instance = Instantiate(npc, ammoTransform.position, ammoTransform.rotation) as GameObject;
        instance.name = ammoName;
    }

    /// <summary>
    /// Waits spawnTime seconds, then instantiates the prefab matching n at t and r; a name matching
    /// no case spawns nothing. Each pickup starts its own coroutine, so several can be waiting at
    /// once.
    /// </summary>
    IEnumerator Spawn(Vector3 t, Quaternion r, string n)
    {
        yield return new WaitForSeconds(spawnTime);

        GameObject clone = null;

        switch(n)
        {
            case "frog":
                clone = Instantiate(frog, t, r) as GameObject;
                clone.name = n;
                break;

            case "cow":
                clone = Instantiate(cow, t, r) as GameObject;
                clone.name = n;
                break;

            case "dog":
                clone = Instantiate(dog, t, r) as GameObject;
                clone.name = n;
                break;
                
            case "rat":
                clone = Instantiate(rat, t, r) as GameObject;
                clone.name = n;
                break;

            case "horse":
                clone = Instantiate(horse, t, r) as GameObject;
                clone.name = n;
                break;

            case "goat":
                clone = Instantiate(goat, t, r) as GameObject;
                clone.name = n;
                break;

            case "sheep":
                clone = Instantiate(sheep, t, r) as GameObject;
                clone.name = n;
                break;


            case "cat":
                clone = Instantiate(cat, t, r) as GameObject;
                clone.name = n;
                break;

            case "chicken":
                clone = Instantiate(chicken, t, r) as GameObject;
                clone.name = n;
                break;

            case "bull":
                clone = Instantiate(bull, t, r) as GameObject;
                clone.name = n;
                break;

            default:
                break;
        }

    }

    public void PickedUp(GameObject go)
    {
        // Vector3 and Quaternion are structs, so t and r are copies that the coroutine can still
        // use after the picked-up object is gone.
        Vector3 t = go.transform.position;
        Quaternion r = go.transform.rotation;
        string n = go.name;

        if (enemyManager.spawnMode != SpawnType.Survival)
        {
            StartCoroutine(Spawn(t, r, n));
        }
        else if (enemyManager.spawnMode == SpawnType.Survival)
        {
            switch (n)
            {
                case "frog":
                    // Vacate runs before the increment, so the nearest point lands in the slot at
                    // the current count; count must stay below the array length, since Vacate
                    // reads sp[count].
                    Vacate(frogSP, frogCount, t);
                    frogCount += 1;
                    break;

                case "cow":
                    Vacate(cowSP, cowCount, t);
                    cowCount += 1;
                    break;

                case "dog":
                    Vacate(dogSP, dogCount, t);
                    dogCount += 1;
                    break;

                case "rat":
                    Vacate(ratSP, ratCount, t);
                    ratCount += 1;
                    break;

                case "horse":
                    Vacate(horseSP, horseCount, t);
                    horseCount += 1;
                    break;

                case "goat":
                    Vacate(goatSP, goatCount, t);
                    goatCount += 1;
                    break;

                case "sheep":
                    Vacate(sheepSP, sheepCount, t);
                    sheepCount += 1;
                    break;


                case "cat":
                    Vacate(catSP, catCount, t);
                    catCount += 1;
                    break;

                case "chicken":
                    Vacate(chickenSP, chickenCount, t);
                    chickenCount += 1;
                    break;

                case "bull":
                    Vacate(bullSP, bullCount, t);
                    bullCount += 1;
                    break;

                default:
                    break;
            }
        }
        
    }

    /// <summary>
    /// Swaps the spawn point nearest the picked-up animal's position t to index count, so the
    /// first points of the array are the emptied ones.
    /// </summary>
    void Vacate(Transform[] sp, int count, Vector3 t)
    {
        // The search starts at count, so points already vacated since the last respawn are never
        // picked again. With four points, count 1 and t closest to sp[3], nearest ends as 3 and
        // sp[1] and sp[3] swap. sp[0] and sp[1] now hold the two emptied points. Ties keep the
        // lower index because the comparison is strict.
        int nearest = count;
        for (int i = count + 1; i < sp.Length; i++)
        {
            if (Vector3.Distance(sp[i].position, t) < Vector3.Distance(sp[nearest].position, t))
                nearest = i;
        }
        Transform temp = sp[count];
        sp[count] = sp[nearest];
        sp[nearest] = temp;
    }

    /// <summary>
    /// Refills the first N spawn points of each kind, where N is the pickup count: the points that
    /// PickedUp emptied.
    /// </summary>
    public void RespawnAnimals()
    {
        // Each loop reads only the first count points of its array, the ones Vacate gathered
        // there.
        for (int i = 0; i < frogCount; i++)
        {
            StartingSpawn(frogSP[i], "frog", frog);
        }

        for (int i = 0; i < cowCount; i++)
        {
            StartingSpawn(cowSP[i], "cow", cow);
        }

        for (int i = 0; i < dogCount; i++)
        {
            StartingSpawn(dogSP[i], "dog", dog);
        }

        for (int i = 0; i < ratCount; i++)
        {
            StartingSpawn(ratSP[i], "rat", rat);
        }

        for (int i = 0; i < horseCount; i++)
        {
            StartingSpawn(horseSP[i], "horse", horse);
        }

        for (int i = 0; i < goatCount; i++)
        {
            StartingSpawn(goatSP[i], "goat", goat);
        }

        for (int i = 0; i < sheepCount; i++)
        {
            StartingSpawn(sheepSP[i], "sheep", sheep);
        }

        for (int i = 0; i < catCount; i++)
        {
            StartingSpawn(catSP[i], "cat", cat);
        }

        for (int i = 0; i < chickenCount; i++)
        {
            StartingSpawn(chickenSP[i], "chicken", chicken);
        }

        for (int i = 0; i < bullCount; i++)
        {
            StartingSpawn(bullSP[i], "bull", bull);
        }


        // Counts are cleared after the refill so the next Vacate calls start again at index 0; a
        // second call in a row spawns nothing.
        frogCount = 0;
        cowCount = 0;
        dogCount = 0;
        ratCount = 0;
        horseCount = 0;
        goatCount = 0;
        sheepCount = 0;
        catCount = 0;
        chickenCount = 0;
        bullCount = 0;
        

    }
}
