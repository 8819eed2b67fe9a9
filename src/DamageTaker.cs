using UnityEngine;

[System.Serializable]
public class DamageTaker : MonoBehaviour
{
    private BossAI ai;

    // Use this for initialization
    public virtual void Start()
    {
        ai = (BossAI)GetComponentInParent(typeof(BossAI));
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void ApplyDamage(int damage)
    {
        // Damage is forwarded to the BossAI found on a parent, so this part only works under a
        // boss hierarchy.
        ai.dealDamage(damage);
    }
}
