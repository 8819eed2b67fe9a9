/*
 * Tracks an enemy's health and status effects and retires it when health runs out, when it strays
 * from the player or when the survival check reports escape. updateEnemy must run before the first
 * Update, which reads the player and the survival check every frame. Damage comes from
 * ApplyDamage, the dotDamage coroutine and collisions with enemies flagged as bullets; stun,
 * dotDamage and confused set flags that OnGUI draws as an icon above the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Enemy : MonoBehaviour
{
    public GameObject enemyManager;
    public int health = 100;
    public int speed = 5;
    public Transform prefab;
    public bool isDead = false;
    public GameObject player;
    public GameObject damageDisplay;
    private bool _isBullet;
    public Texture2D stunIcon;
    public Texture2D dotsIcon;
    public Texture2D confusedIcon;
    public SurvivalPlayerCheck survivalPlayerCheck;

    private bool isDots;
    private bool isStun;
    private bool isConfused;

    // Use this for initialization
    public virtual void Start()
    {
        // Indexing throws if no object is tagged Display.
        damageDisplay = GameObject.FindGameObjectsWithTag("Display")[0];
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Runs before the isDead check, so corpses are clamped at y = -5 too; position is copied
        // because it is returned by value.
        if (transform.position.y <= -5)
        {
            Vector3 clamped;
            
            clamped = transform.position;
            clamped.y = -5;
            
            transform.position = clamped;
        }
        if (isDead)
        {
            return;
        }
        // dead sets isDead, so this block runs once; removal waits four seconds, which gives the
        // Die trigger time to play.
        if (health <= 0)
        {
            dead();
            enemyManager.SendMessage("EnemyDeath");
            Animator a = (Animator)(GetComponentInChildren(typeof(Animator)));
            a.SetTrigger("Die");
            enemyManager.SendMessage("EnemyCounter", 0);
            Object.DestroyObject(gameObject, 4);
        }
        // This still runs on the death frame, since nothing returns after the block above.
        if (Vector3.Distance(transform.position, player.transform.position) >
            60)
        {
            enemyManager.SendMessage("DestroyEnemy", gameObject);
        }
        if (isConfused)
        {
            // 500 degrees per second is about 1.4 turns a second.
            transform.Rotate(Vector3.up, 500 * Time.deltaTime);
        }
        if (survivalPlayerCheck.escaped)
        {
            Object.DestroyObject(gameObject);
        }
    }

    public virtual void dead()
    {
        isDead = true;
        // Freezes the body in place with physics, collisions and AI off while the death animation
        // plays.
        gameObject.rigidbody.useGravity = false;
        gameObject.rigidbody.isKinematic = true;
        gameObject.collider.enabled = false;
        Behaviour b;
        
        b = (MonoBehaviour)(gameObject.GetComponentInChildren(typeof(RAIN.Core.AIRig)));
        b.enabled = false;
    }

    public virtual void updateEnemy(GameObject em, GameObject p, SurvivalPlayerCheck c)
    {
        enemyManager = em;
        player = p;
        survivalPlayerCheck = c;
    }

    public virtual void ApplyDamage(int damage)
    {
        health -= damage;
    }

    /// <summary>
    /// If the enemy dies during the stun, the AI stays off and isStun stays set.
    /// </summary>
    public virtual IEnumerator stun(float duration)
    {
        isStun = true;
        rigidbody.AddForce(new Vector3(0, 100, 0), ForceMode.Impulse);
        Behaviour ai;
        
        ai = (MonoBehaviour)(gameObject.GetComponentInChildren(typeof(RAIN.Core.AIRig)));
        ai.enabled = false;
        yield return new WaitForSeconds(duration);
        if (health > 0)
        {
            ai.enabled = true;
            isStun = false;
        }
    }

    /// <summary>
    /// Seven ticks 0.5 seconds apart: damage 3 removes 21 health over about 3.5 seconds, and the
    /// icon clears after the fifth tick while two more ticks still land.
    /// </summary>
    public virtual IEnumerator dotDamage(int damage)
    {
        isDots = true;
        Container containerE = new Container(damage, transform, "enemy",
            "dots");
        int count;
        
        count = 0;
        while (count < 7)
        {
            yield return new WaitForSeconds(0.5f);
            health -= damage;
            damageDisplay.transform.SendMessage("DisplayDamage", containerE);
            if (count == 4)
            {
                isDots = false;
            }
            count++;
        }
    }

    /// <summary>
    /// count runs from 0 through arc inclusive, so arc 4 broadcasts AIShoot 5 times over about 1.5
    /// seconds while the enemy spins.
    /// </summary>
    public virtual IEnumerator confused(int arc)
    {
        Behaviour ai;
        
        ai = (MonoBehaviour)(gameObject.GetComponentInChildren(typeof(RAIN.Core.AIRig)));
        ai.enabled = false;
        isConfused = true;
        int count;
        
        count = 0;
        while (count <= arc)
        {
            BroadcastMessage("AIShoot", 3, SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(0.3f);
            count++;
        }
        isConfused = false;
        if (health > 0)
        {
            ai.enabled = true;
        }
    }

    public virtual void setBulletState(bool isBullet)
    {
        _isBullet = isBullet;
    }

    public virtual bool getBulletState()
    {
        return _isBullet;
    }

    /// <summary>
    /// An enemy flagged as a bullet that hits this one at over 5 units per second deals 5 damage
    /// and keeps the flag, so only the enemy it strikes is hurt, whichever handler runs first.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            
            if (collision.relativeVelocity.magnitude > 5)
            {
                if (((Enemy)(collision.gameObject.GetComponent(typeof(
                                Enemy)))).getBulletState())
                {
                    ApplyDamage(5);
                    // This enemy drops its own flag and re-marks the striker, so the striker's own
                    // handler finds this enemy unflagged and deals nothing back.
                    _isBullet = false;
                    ((Enemy)(collision.gameObject.GetComponent(typeof(
                                 Enemy)))).setBulletState(true);
                    Container containerE = new Container(5, transform,
                        "enemy", "instant");
                    damageDisplay.transform.SendMessage("DisplayDamage",
                        containerE);
                }
            }
            else
            {
                // A slow contact clears both flags without damage.
                _isBullet = false;
                ((Enemy)(collision.gameObject.GetComponent(typeof(
                             Enemy)))).setBulletState(false);
            }
        }
    }

    public virtual void OnGUI()
    {
        Vector3 nameSize = transform.collider.bounds.size;
        Vector3 hAdd = new Vector3(0, nameSize.y + 0.5f, 0);
        Camera camera = ((DDisplay)(damageDisplay.GetComponent(typeof(
                               DDisplay)))).chooseCamera();
        // Without a camera nameLoc stays zero, which puts the icon just below the visible screen.
        Vector3 nameLoc = new Vector3();
        if (camera != null)
        {
            nameLoc = camera.WorldToScreenPoint(transform.position + hAdd);
        }
        // Screen points count y from the bottom and GUI rects count from the top, hence
        // Screen.height - y; dots outranks stun, which outranks confused.
        if (isDots)
        {
            GUI.DrawTexture(new Rect(nameLoc.x, Screen.height - nameLoc.y, 40,
                    40), dotsIcon);
        }
        else
            if (isStun)
            {
                GUI.DrawTexture(new Rect(nameLoc.x, Screen.height - nameLoc.y,
                        40, 40), stunIcon);
            }
            else
                if (isConfused)
                {
                    GUI.DrawTexture(new Rect(nameLoc.x, Screen.height - nameLoc.y,
                            40, 40), confusedIcon);
                }
    }
}
