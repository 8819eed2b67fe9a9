/*
 * Turns a trigger volume into a climbable step. While the object named Player is inside, its
 * CharacterMotor gravity is zeroed and Update drives vertical velocity from W and S; leaving the
 * volume restores gravity to 20.
 */
using UnityEngine;

[System.Serializable]
public class Step : MonoBehaviour
{
    public GameObject playerObject;
    public bool canClimb;
    public float speed;
	
    public Step()
    {
        speed = 5;
    }
	
    public void Start()
    {
        // The player is found once by name at Start, and the trigger handlers and Update all use
        // this reference.
        playerObject = (GameObject)GameObject.Find("Player");
    }
	
    public void OnTriggerEnter(Collider coll)
    {
        if (((Object)coll.gameObject).name == "Player")
        {
            canClimb = true;
            var _CharacterMotor = (CharacterMotor)playerObject.GetComponent(typeof(CharacterMotor));
            _CharacterMotor.movement.gravity = 0;
        }
    }
	
    public void OnTriggerExit(Collider coll2)
    {
        if (((Object)coll2.gameObject).name == "Player")
        {
            canClimb = false;
            var _CharacterMotor = (CharacterMotor)playerObject.GetComponent(typeof(CharacterMotor));
            _CharacterMotor.movement.gravity = 20;
        }
    }
	
    public void Update()
    {
        var _CharacterMotor = default(CharacterMotor);
        if (canClimb)
        {
            _CharacterMotor = (CharacterMotor)playerObject.GetComponent(typeof(CharacterMotor));
            // Each frame the velocity is cleared first, so the player hangs in place unless a key
            // is held. S is applied last and wins if both keys are held.
            _CharacterMotor.SetVelocity(Vector3.zero * Time.deltaTime * speed);
            if (Input.GetKey(KeyCode.W))
            {
                _CharacterMotor = (CharacterMotor)playerObject.GetComponent(typeof(CharacterMotor));
                // With speed 5 at 60 frames a second, this sets 30 * (1/60) * 5 = 2.5 upward.
                _CharacterMotor.SetVelocity(new Vector3(0, 30, 0) * Time.deltaTime * speed);
            }
            if (Input.GetKey(KeyCode.S))
            {
                _CharacterMotor = (CharacterMotor)playerObject.GetComponent(typeof(CharacterMotor));
                _CharacterMotor.SetVelocity(new Vector3(0, -30, 0) * Time.deltaTime * speed);
            }
        }
    }
	
    public void Main()
    {
    }
}
