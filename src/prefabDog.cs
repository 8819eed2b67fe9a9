using UnityEngine;

[System.Serializable]
public class prefabDog : MonoBehaviour
{
	public Rigidbody theBullet;
	public int Speed = 20;
	public GameObject inventory;
	public int radius;
	public int power = 10;
	public int bullet = 10;

	public GUIStyle style;
	float timer = 0;

	public float shootSpeed = 0.1f;
	
	public Transform gun;

	private bool isValidTarget;
	private GameObject target;
	private bool showInvalid;
	private float time=0;

	public virtual void Start()
	{
	}
		
	public virtual void Update()
	{
		// A click only fires if a valid target was chosen beforehand by updateTarget; otherwise
		// nothing happens and no ammo is used.
		if(Input.GetMouseButtonDown(0) && !((LoadOnClickPause)GameObject.Find("Canvas").GetComponent(typeof(LoadOnClickPause))).pauseGame)
		{
			if(this.isValidTarget)
			{
				Rigidbody bullet = (Rigidbody)Instantiate (theBullet, transform.position, transform.rotation);
				((dogBullet)bullet.GetComponent(typeof(dogBullet))).updateTarget(target.gameObject);

			bullet.velocity = transform.TransformDirection(new Vector3(0,0,Speed));
				// Each chosen target is used for one shot; a new click must select it again.
				isValidTarget = false;

				/*
				*	Decrement ammo
				*/
				((Inventory)inventory.GetComponent(typeof(Inventory))).decrementBullet();
			}	
			
		}
	}

	public virtual void OnGUI()
	{
		if(this.showInvalid)
		{
			// The "Invalid Target" label stays for 5 seconds, counted on the Repaint event, then
			// hides.
			if (Event.current.type == EventType.Repaint)
				time+= Time.deltaTime;
			if(time>=5)
			{
				time = 0;
				this.showInvalid = false;
			}
			else
				GUI.Label(new Rect(Screen.width*0.5f-90,Screen.height*0.5f-50,100,100), "Invalid Target", style);
		}
			
	}
	/// <summary>
	/// Accepts only objects tagged Enemy; Bossman is always valid, other enemies only while health
	/// is above 0. A non-enemy shows the invalid message. Any other click clears the last target.
	/// </summary>
	public virtual void updateTarget(Transform target1)
	{
		isValidTarget = false;
		if(target1.gameObject.tag == "Enemy" )
		{
			if(target1.transform.name == "Bossman")
			{
				isValidTarget = true;
				this.target = target1.gameObject;
			}
			else if( ((Enemy)target1.GetComponent(typeof(Enemy))).health > 0)
			{
				isValidTarget = true;
				this.target = target1.gameObject;
			}
		}
		else
			this.showInvalid = true;
	}
}
