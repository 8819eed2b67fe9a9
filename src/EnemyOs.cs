/*
 * Walks a NavMeshAgent back and forth between x = -4 and x = 4 at a fixed y and z, and after a hit
 * waits for the body to settle before handing control back to the agent.
 */
using UnityEngine;

[System.Serializable]
public class EnemyOs : MonoBehaviour
{
    public int health = 100;
    public NavMeshAgent agent;
    public float speed = 0.4f;
    public Vector3 targetPos;
    public bool isGrounded;
    public float timeSinceShot;

    // Use this for initialization
    public virtual void Start()
    {
        agent = (NavMeshAgent)(GetComponent(typeof(NavMeshAgent)));
        agent.speed = speed;
        targetPos = new Vector3(-4, gameObject.transform.position.y,
            gameObject.transform.position.z);
        agent.SetDestination(targetPos);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // ApplyDamage starts this timer at one frame's deltaTime; once more than a second has
        // passed and the vertical velocity is exactly zero, the agent resumes and the rigidbody
        // returns to kinematic with gravity off.
        if (timeSinceShot > 0)
        {
            timeSinceShot += Time.deltaTime;
            if (timeSinceShot > 1)
            {
                if (rigidbody.velocity.y == 0)
                {
                    agent.Resume();
                    rigidbody.isKinematic = true;
                    rigidbody.useGravity = false;
                    timeSinceShot = 0;
                }
            }
        }
        if (gameObject.transform.position.x <= -4)
        {
            targetPos = new Vector3(4, gameObject.transform.position.y,
                gameObject.transform.position.z);
            agent.SetDestination(targetPos);
        }
        else
            if (gameObject.transform.position.x >= 4)
            {
                targetPos = new Vector3(-4, gameObject.transform.position.y,
                    gameObject.transform.position.z);
                agent.SetDestination(targetPos);
            }
    }

    public virtual void ApplyDamage(int damage)
    {
        health -= damage;
        timeSinceShot = Time.deltaTime;
    }

    public virtual void OnGUI()
    {
        // Shows health at a fixed screen position, so several instances draw over each other.
        GUI.Label(new Rect(700, 100, 100, 100), "health: " + health);
    }
}
