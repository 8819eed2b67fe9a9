/*
 * Keeps a fixed row of ammo slots for the player, each holding a type name and a count, fills them
 * from tagged pickups in trigger range, and draws the slot bar, pickup prompts and a carried-flag
 * icon. Update reads input to change the selected slot and camera mode, collects the nearest
 * pickup on E, and clears spent slots. It then refills the stone slot through the Reloading
 * component on the same object and tells the changeAmmo component which type is selected.
 * OnTriggerEnter and OnTriggerExit maintain the vicinity list that both Update and OnGUI read, and
 * decrementBullet lets other code spend one round from the selected slot.
 */
using System;

[Serializable]
public class Inventory : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D slot;
	public int inventorySize;
	public UnityEngine.Texture2D stone;
	public UnityEngine.Texture2D bull;
	public UnityEngine.Texture2D cat;
	public UnityEngine.Texture2D chicken;
	public UnityEngine.Texture2D cow;
	public UnityEngine.Texture2D dog;
	public UnityEngine.Texture2D frog;
	public UnityEngine.Texture2D goat;
	public UnityEngine.Texture2D horse;
	public UnityEngine.Texture2D rat;
	public UnityEngine.Texture2D sheep;
	public UnityEngine.Texture2D blank;
	public UnityEngine.Texture2D inactive;
	public UnityEngine.Texture2D ebutton;
	public UnityEngine.Texture2D select;
	public UnityEngine.Texture2D amount;
	public UnityEngine.Texture2D toaster;
	public UnityEngine.GUIStyle style;
 	public UnityEngine.GUIStyle amountStyle;
	public UnityEngine.Camera tpsCamera;
	public UnityEngine.Camera fpsCamera;
	public UnityEngine.GameObject ammoChanger;
	public UnityEngine.GameObject detonator;
	public bool pickedFlag;
	public UnityEngine.GameObject signalSet;
	public AnimalManager animalManager;
	public EnemyManager enemyManager;

	/// <summary>
	/// Toggled by the right mouse button; chooseCamera uses it to pick which camera projects the
	/// pickup prompts.
	/// </summary>
	private bool tpsON;
	/// <summary>
	/// Pickups currently inside this object's trigger, added and removed by the trigger callbacks.
	/// </summary>
	private System.Collections.Generic.List<UnityEngine.GameObject> vicinity;
	/// <summary>
	/// Slot type names, parallel to ammoAmount; the string "null" marks an empty slot.
	/// </summary>
	private string[] inventory;
	private int[] ammoAmount;
	/// <summary>
	/// One-based slot number, so the slot index is selected - 1; keys 1 to 4 and the scroll wheel
	/// set it.
	/// </summary>
	private int selected;
	/// <summary>
	/// Seconds spent waiting on the stone refill; reset to zero once the refill completes.
	/// </summary>
	private float reloadTime;

	public Inventory()
	{
		this.vicinity = new System.Collections.Generic.List<UnityEngine.GameObject>();
	}

	public virtual void Start()
	{
		// Start needs inventorySize of at least 4, because slot index 3 is always seeded here and
		// serves as the stone slot.
		this.inventory = new string[this.inventorySize];
		this.ammoAmount = new int[this.inventorySize];
        for (int i = 0; i < this.inventorySize; i++)
        {
		    this.inventory[i] = "null";
            this.ammoAmount[i] = 0;
        }
		this.inventory[3] = "stone";
		this.ammoAmount[3] = 18;
		// Selects slot index 3, the stone slot.
		this.selected = 4;
		this.reloadTime = 0.0F;
	}

	public virtual void Update()
	{
		if (UnityEngine.Input.GetMouseButtonDown(1)) {
			this.tpsON = !this.tpsON;
		}
		if (UnityEngine.Input.GetKeyDown("1")) {
			this.selected = 1;
		}
		if (UnityEngine.Input.GetKeyDown("2")) {
			this.selected = 2;
		}
		if (UnityEngine.Input.GetKeyDown("3")) {
			this.selected = 3;
		}
		if (UnityEngine.Input.GetKeyDown("4")) {
			this.selected = 4;
		}
		float rotationUp = UnityEngine.Input.GetAxis("Mouse ScrollWheel");
		if (rotationUp > 0) {
			// Each 0.1 of wheel travel moves one slot, truncated: 0.25 moves 2 and anything under
			// 0.1 moves none. Scrolling up lowers the slot number.
			int move = (int)(rotationUp / 0.1F);
			this.selected -= move;
			// Wraps around the row: with 4 slots, slot 1 moved up by 2 gives -1, which becomes 3.
			while (this.selected < 1) {
				this.selected += this.inventorySize;
			}
		} else {
			if (rotationUp < 0) {
				int move2 = (int)(-rotationUp / 0.1F);
				this.selected += move2;
				while (this.selected > this.inventorySize) {
					this.selected -= this.inventorySize;
				}
			}
		}
		if (UnityEngine.Input.GetKeyDown("e")) {
			int count = this.vicinity.Count;
			if (count != 0) {
				// Finds the pickup nearest this object; the starting distance of 100000000 means
				// only pickups closer than that are considered.
				int closest = -1;
				float low = 100000000;
				int i;
				for (i = 0; i < count; i++) {
					UnityEngine.GameObject go = this.vicinity[i];
					float distance = UnityEngine.Vector3.Distance(this.transform.position, go.transform.position);
					if (distance < low) {
						closest = i;
						low = distance;
					}
				}
				UnityEngine.GameObject closestObj = this.vicinity[closest];
				string closestObjName = closestObj.name;
				int firstEmpty = -1;
				// Stays true unless the pickup was stacked onto a matching slot, so the placement
				// below does not add it a second time.
				bool noempty = true;
				int i2;
				// Scans from the second-to-last slot down, so the last slot never receives
				// pickups. A slot holding the same type stacks the new ammo and ends the scan;
				// otherwise each empty slot passed overwrites firstEmpty, leaving the lowest empty
				// index. Example with 4 slots [null, cat, null, stone]: picking a cat records slot
				// 2, then stacks 3 more onto slot 1; picking a dog records 2, then 0, and puts 5
				// into slot 0.
				for (i2 = this.inventorySize - 2; i2 >= 0; i2--) {
					if (this.inventory[i2] == closestObjName) {
						this.animalManager.PickedUp(closestObj);
						int ammoToGet = this.amountOfAmmoToGet(closestObjName);
						this.inventory[i2] = closestObjName;
						this.ammoAmount[i2] = this.ammoAmount[i2] + ammoToGet;
						UnityEngine.Object.Destroy(closestObj);
						this.vicinity.Remove(closestObj);
						noempty = false;
						break;
					}
					else {
						if (this.inventory[i2] == "null") {
							firstEmpty = i2;
						}
					}
				}
				// A new slot is filled only when nothing matched and an empty slot exists; with no
				// room the pickup stays in the world and in vicinity.
				if (firstEmpty >= 0) {
					if (noempty) {
						this.animalManager.PickedUp(closestObj);
						int ammoToGet2 = this.amountOfAmmoToGet(closestObjName);
						this.inventory[firstEmpty] = closestObjName;
						this.ammoAmount[firstEmpty] = ammoToGet2;
						UnityEngine.Object.Destroy(closestObj);
						this.vicinity.Remove(closestObj);
					}
				}
			}
		}
		// A spent selected slot is renamed to empty, freeing it for later pickups, so the
		// changeAmmo call at the end of Update receives "null" for it.
		if (this.ammoAmount[this.selected - 1] <= 0) {
			this.inventory[this.selected - 1] = "null";
		}
		// R discards the stones left, which starts the refill below.
		if (UnityEngine.Input.GetKeyDown("r")) {
			this.ammoAmount[3] = 0;
			this.inventory[3] = "null";
		}
		// Refill sequence: on the first frame reload turns the spinner on, reloadTime then gathers
		// frame times, and once it reaches 2 seconds a second reload call turns the spinner off
		// and the slot gets 18 stones again. The order matters because reload only toggles a flag.
		if (this.ammoAmount[3] < 1) {
			Reloading reloader = (Reloading)(this.gameObject.GetComponent(typeof(Reloading)));
			if (this.reloadTime >= 2) {
				reloader.reload();
				this.reloadTime = 0.0F;
				this.ammoAmount[3] = 18;
				this.inventory[3] = "stone";
			}
			else {
				if (!reloader.isLoading()) {
					reloader.reload();
				}
				this.reloadTime += UnityEngine.Time.deltaTime;
			}
		}
		((changeAmmo)this.ammoChanger.GetComponent(typeof(changeAmmo))).SelectAmmo(this.inventory[this.selected - 1]);
	}

	/// <summary>
	/// Spends one round from the selected slot; the next Update clears the slot's name once its
	/// count is zero or less.
	/// </summary>
	public virtual void decrementBullet()
	{
		this.ammoAmount[this.selected - 1] = this.ammoAmount[this.selected - 1] - 1;
	}

	/// <summary>
	/// Handles three tags. Ammo pickups join vicinity. The detonator pickup is consumed: it shows
	/// the detonator and signal objects, sets pickedFlag and sends CTFEndSpawn to the enemy
	/// manager. Reaching ctfBase while pickedFlag is set makes the player immortal, hides the
	/// signal and crosshair, and loads scene 5 additively.
	/// </summary>
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.CompareTag("ammo")) {
			this.vicinity.Add(other.gameObject);
		}
		if (other.CompareTag("Detonator")) {
			this.detonator.SetActive(true);
			UnityEngine.Object.Destroy(other.gameObject);
			this.signalSet.SetActive(true);
			this.pickedFlag = true;
			enemyManager.SendMessage("CTFEndSpawn");
		}
		if (other.CompareTag("ctfBase")) {
			if (pickedFlag) {
                ((playerHealth)UnityEngine.GameObject.Find("/First Person Controller").GetComponent(typeof(playerHealth))).immortal = true;
				this.pickedFlag = false;
				this.signalSet.SetActive(false);
				((crosshair)UnityEngine.GameObject.Find("/First Person Controller/Main Camera").GetComponent(typeof(crosshair))).enabled = false;
				UnityEngine.Application.LoadLevelAdditive(5);
			}
		}
	}

	/// <summary>
	/// Removes a pickup that leaves the trigger, so it is no longer prompted for or collectable.
	/// </summary>
	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.CompareTag("ammo")) {
			UnityEngine.GameObject go = other.gameObject;
			this.vicinity.Remove(go);
		}
	}

	/// <summary>
	/// Slots are 60 pixels square, 93 pixels above the bottom edge and spaced 75 pixels apart,
	/// starting 30 pixels left of screen centre; with 4 slots their left edges sit at centre -30,
	/// 45, 120 and 195.
	/// </summary>
	public virtual void OnGUI()
	{
		int xoff = -30;
		int i;
		for (i = 0; i < this.inventorySize; i++) {
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F + xoff, UnityEngine.Screen.height - 93, 60, 60), this.slot);
			// Filled slots show the type icon, an amount badge and the count; empty or spent slots
			// get the inactive overlay instead.
			if (this.ammoAmount[i] > 0) {
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F + xoff, UnityEngine.Screen.height - 93, 60, 60), this.ammoMap(this.inventory[i]));
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F + xoff, UnityEngine.Screen.height - 93, 60, 60), this.amount);
				int offset = 0;
				// Two-digit counts shift 2 pixels left so the wider text stays aligned.
				if (this.ammoAmount[i] >= 10) {
					offset = 2;
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F - offset + xoff + 46, (UnityEngine.Screen.height - 93 + 43), 60, 60), string.Empty + this.ammoAmount[i], this.amountStyle);
			}
			else {
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F + xoff, UnityEngine.Screen.height - 93, 60, 60), this.inactive);
			}
			if (this.selected - 1 == i) {
				// The selection frame is 70 pixels and starts 5 pixels up and left, so it extends
				// 5 pixels past the slot on every side.
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F - 5 + xoff, UnityEngine.Screen.height - 5 - 93, 70, 70), this.select);
			}
			xoff += 75;
		}
		xoff = -20;
		for (i = 0; i < this.inventorySize; i++) {
			// Labels each slot with its one-based key number.
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F + xoff, (UnityEngine.Screen.height - 58), 60, 60), string.Empty + (i + 1), this.style);
			xoff += 75;
		}
		for (i = 0; i < this.vicinity.Count; i++) {
			UnityEngine.GameObject vicObj = this.vicinity[i];
			UnityEngine.Camera currentCamera = this.chooseCamera();
			UnityEngine.Vector3 cameraDir = vicObj.transform.position - currentCamera.transform.position;
			// Only pickups in front of the active camera get a prompt, because WorldToScreenPoint
			// would still return a mirrored position for points behind it.
			if (UnityEngine.Vector3.Dot(currentCamera.transform.forward, cameraDir) > 0) {
				UnityEngine.Vector3 screenPos = currentCamera.WorldToScreenPoint(vicObj.transform.position);
				// Screen positions count y from the bottom while GUI counts from the top, hence
				// the flip; the -30 centres the 60-pixel prompt vertically on the pickup.
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenPos.x, UnityEngine.Screen.height - screenPos.y - 30, 60, 60), this.ebutton);
			}
		}
		if (pickedFlag) {
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F + 310, UnityEngine.Screen.height - 110, 80, 80), this.toaster);
		}
	}

	/// <summary>
	/// Maps a slot type name to its icon; unknown names, including "null", give blank.
	/// </summary>
	public virtual UnityEngine.Texture2D ammoMap(string ammotype)
	{
		string ammotypeCache1 = ammotype;
		if (ammotypeCache1 == "stone")
			return this.stone;
		else if (ammotypeCache1 == "bull")
			return this.bull;
		else if (ammotypeCache1 == "cat")
			return this.cat;
		else if (ammotypeCache1 == "chicken")
			return this.chicken;
		else if (ammotypeCache1 == "cow")
			return this.cow;
		else if (ammotypeCache1 == "dog")
			return this.dog;
		else if (ammotypeCache1 == "frog")
			return this.frog;
		else if (ammotypeCache1 == "goat")
			return this.goat;
		else if (ammotypeCache1 == "horse")
			return this.horse;
		else if (ammotypeCache1 == "rat")
			return this.rat;
		else if (ammotypeCache1 == "sheep")
			return this.sheep;
		else
			return this.blank;
	}

	/// <summary>
	/// Rounds granted per pickup of each type; unknown names give 0.
	/// </summary>
	public virtual int amountOfAmmoToGet(string ammotype)
	{
		string ammotypeCache2 = ammotype;
		if (ammotypeCache2 == "stone")
			return 100;
		else if (ammotypeCache2 == "bull")
			return 2;
		else if (ammotypeCache2 == "cat")
			return 3;
		else if (ammotypeCache2 == "chicken")
			return 4;
		else if (ammotypeCache2 == "cow")
			return 2;
		else if (ammotypeCache2 == "dog")
			return 5;
		else if (ammotypeCache2 == "frog")
			return 5;
		else if (ammotypeCache2 == "goat")
			return 3;
		else if (ammotypeCache2 == "horse")
			return 3;
		else if (ammotypeCache2 == "rat")
			return 2;
		else if (ammotypeCache2 == "sheep")
			return 2;
		else
			return 0;
	}

	public virtual UnityEngine.Camera chooseCamera()
	{
		if (this.tpsON) {
			return this.tpsCamera;
		}
		return this.fpsCamera;
	}
}
