/// <summary>
/// Drives a Unity boss enemy frame by frame. Update waits for a clear line of sight to the player,
/// then runs a state machine held in boolean flags. A fuzzy-logic step scores four attacks (melee,
/// ram, missiles, laser) from the player's distance and the previous attack, then sets one attack
/// flag. That attack's method runs each frame until it raises isDecidingToMove, often together with
/// isDelay, to hand control back to the decision step. The calculate* rule methods each turn three
/// distance memberships and lastAttack into one strength, and calculateDesirability merges three
/// strengths into a score. Health, lowered by dealDamage and dotDamage, drives the enraged phase,
/// the animal respawns, the OnGUI bar and death.
/// </summary>
[System.Serializable]
public class BossAI : UnityEngine.MonoBehaviour {
	public float maxHealth;
	public UnityEngine.GameObject laser;
	public float maxAngularSpeed;
	public UnityEngine.GameObject player;
	public float maxMoveSpeed;
	public UnityEngine.GameObject theBullet;
	public UnityEngine.GameObject bossModel;
	public UnityEngine.GameObject damageDisplay;
	public UnityEngine.GameObject deathTemplate;
	public UnityEngine.GameObject stoneBlockOff;
	public UnityEngine.AudioClip deathSound;
	public UnityEngine.AudioClip slashSound;
	public UnityEngine.AudioClip ramForwardSound;
	public UnityEngine.AudioClip laserChargingSound;
	public UnityEngine.AudioClip laserShootSound;
	public UnityEngine.AudioSource bossMusic;
	public UnityEngine.GameObject OST;
	public UnityEngine.Texture2D bossHealthTex;
	public UnityEngine.Texture2D bossEmptyHealthTex;
	public UnityEngine.GameObject smokeTemplate;
	public UnityEngine.GameObject animalManager;

	/// <summary>
	/// An empty lastAttack matches no attack name, so no attack is penalised by the rule methods on
	/// the first decision. The missile and melee counts of 3 hold until the enraged phase raises
	/// them.
	/// </summary>
	public BossAI() {
		lastAttack = string.Empty;
		isDetecting = true;
		laserNotInit = true;
		laserNotPlayed = true;
		maxMissiles = 3;
		playerNotYetHit = true;
		maxMelee = 3;
	}

	private UnityEngine.Animator animator;

	/// <summary>
	/// Pause timer, advanced only while isDelay is set and zeroed when the pause ends.
	/// </summary>
	private float time;
	private float moveSpeed;
	private bool isDecidingAttack;
	/// <summary>
	/// Holds the most recent attack chosen ("melee", "ram", "missile" or "laser"). Every rule
	/// method compares against it to swap its desirable and undesirable flags.
	/// </summary>
	private string lastAttack;
	private bool isEnraged;
	private bool isDecidingToMove;
	/// <summary>
	/// While this is set, Update runs only the pause branch, so no enrage check, decision or attack
	/// runs until time passes 3.
	/// </summary>
	private bool isDelay;
	private UnityEngine.Vector3 delaySpot;
	private bool isDetecting;
	private bool isMoving;
	private bool isLasering;
	private float laserTime;
	/// <summary>
	/// Makes shootLaser call init on the laser component once per laser attack; it is set back to
	/// true when the attack ends.
	/// </summary>
	private bool laserNotInit;
	private bool laserNotPlayed;
	private bool laserShootingPlayed;
	private float health;
	private float angularSpeed;
	private UnityEngine.Renderer bossRend;
	private UnityEngine.GameObject smoke;
	private bool isMissile;
	private int maxMissiles;
	private float missileTime;
	public int meleeDamage;
	private bool isMelee;
	private int meleeCount;
	private float meleeTime;
	private bool animatingMelee;
	/// <summary>
	/// Limits a melee swing to one hit; it is set again each time a swing starts.
	/// </summary>
	private bool playerNotYetHit;
	/// <summary>
	/// Half-width, in degrees, of the cone in front of the boss where a melee swing can land; it is
	/// computed in Start.
	/// </summary>
	private float meleeAngle;
	private int maxMelee;
	public SurvivalPlayerCheck playerEscaped;
	public float ramSpeed;
	public int ramDamage;
	public UnityEngine.GameObject backBurnerTemplate;
	private bool isRamming;
	/// <summary>
	/// True during the first 3 seconds of a ram, when the boss turns toward the player; after that
	/// the boss charges at ramTarget.
	/// </summary>
	private bool isSeekingTarget;
	private float seekingTime;
	/// <summary>
	/// Point where the charge ends. It is recomputed every seeking frame, so the charge aims at
	/// where the player was on the last seeking frame.
	/// </summary>
	private UnityEngine.Vector3 ramTarget;
	/// <summary>
	/// Direction the boss pitches toward during the charge; after arrival it is reused to tilt back
	/// up.
	/// </summary>
	private UnityEngine.Vector3 lean;
	private UnityEngine.GameObject backBurner;
	private bool playedSound;
	/// <summary>
	/// XZ position from the previous frame; together with originalMag it feeds the animator's
	/// Forward parameter.
	/// </summary>
	private UnityEngine.Vector2 originalPos;
	private float originalMag;
	private DesirabilityMembership M_desirability;
	private DistanceMembership M_distance;
	private bool audioFadeout;
	/// <summary>
	/// Each flag lets its animal respawn fire at most once.
	/// </summary>
	private bool spawnedAt2000;
	private bool spawnedAt1000;
	#region builtin

	public virtual void Start() {
		// Overwrites any inspector value of bossMusic with the AudioSource on the root object
		// named Canvas; the fade logic in Update plays it once the OST volume reaches zero.
		bossMusic = UnityEngine.GameObject.Find("/Canvas").GetComponent<UnityEngine.AudioSource>();
		animator = (UnityEngine.Animator)GetComponentInChildren(typeof(UnityEngine.Animator));
		health = maxHealth;
		laserTime = 0;
		bossRend = bossModel.GetComponent<UnityEngine.Renderer>();
		// Converts the arctangent from radians to degrees, using 3.142 for pi: atan(0.5714286) ≈
		// 0.519 rad, which gives about 29.7 degrees.
		meleeAngle = UnityEngine.Mathf.Atan(0.5714286f) / 3.142f * 180;
		moveSpeed = maxMoveSpeed;
		// Seeding from the spawn point keeps the first Update from measuring a jump from the world
		// origin.
		originalPos = new UnityEngine.Vector2(rigidbody.transform.position.x, rigidbody.transform.position.z);
		originalMag = 0;
		M_desirability = new DesirabilityMembership(25, 50, 75);
		// The near, medium and far methods of this object turn the player's distance into the
		// three memberships fed to every rule method. The three constructor numbers are passed
		// through as given.
		M_distance = new DistanceMembership(7, 13, 26);
	}

	public virtual void Update() {
		// 1. The detecting of a player.
		if (isDetecting) {
			UnityEngine.RaycastHit hit;
			// The ray starts 2 units up and 2 units forward in the boss's local frame and aims at
			// the player's pivot.
			UnityEngine.Vector3 directionToTarget = player.transform.position - (transform.position + transform.TransformDirection(new UnityEngine.Vector3(0, 2, 2)));
			// No length limit is given, so any distance counts. A wall hit first blocks detection
			// for this frame only, and the test repeats next frame.
			if (UnityEngine.Physics.Raycast(transform.position + transform.TransformDirection(new UnityEngine.Vector3(0, 2, 2)), directionToTarget, out hit)) { // switches off
				if (hit.collider.CompareTag("Player")) {
					// To make it possible to escape the boss. But the boss still chases after the player
					// wherever he runs off to.
					UnityEngine.GameObject sB = (UnityEngine.GameObject)Instantiate(stoneBlockOff, new UnityEngine.Vector3(102.8f, -8.1f, -68.8f), transform.rotation);
					sB.transform.forward = new UnityEngine.Vector3(1, 0, 0);
					// The non-delay branch further down runs in this same frame, so the first
					// attack is chosen immediately.
					isDecidingAttack = true;
					isDetecting = false;			// <--- The script that turns off the detecting of the boss.

					// To make it so the player can't cut off the stone blocks
					playerEscaped.escaped = true;

					// Fade out BGM and play boss' own audio
					audioFadeout = true;
				}
			}
		}

		// Fade out action (if done correctly)
		if (audioFadeout == true) {
			// The volume drops by 0.005 per frame, not per second, so the fade's length depends on
			// frame rate: from full volume 1 it takes 200 frames. Max clamps at exactly 0 so the
			// equality test below can succeed.
			OST.audio.volume = UnityEngine.Mathf.Max (OST.audio.volume - 0.005f, 0);
		}
		if (OST.audio.volume == 0 && audioFadeout == true) {
			// Clearing audioFadeout here stops Play from being called again on every later frame.
			bossMusic.Play ();
			audioFadeout = false;
		}

		// other stuff
		float currentHealth;
		//setting our x and z coordinates as the only part of currentPos
		float currentX = rigidbody.transform.position.x;
		UnityEngine.Vector2 currentPos = new UnityEngine.Vector2(currentX, rigidbody.transform.position.z);
		//subtracting a new vector2 from the original vector2 to set the change in distance as the target
		UnityEngine.Vector2 difference = (currentPos - originalPos) * 10;
		//finding the length of that difference vector, as it will be how fast it has moved through the frame
		float mag = difference.magnitude;
		// 2. The movement animations
		//Does comparison to see if the target has moved less than the previous frame
		if (originalMag >= mag)
		{
			// originalMag moves only in fixed 0.2 steps toward mag, clamped to 0..2, so it lags
			// and then hovers near a steady mag. With mag 0.5 starting from 0, it reads 0.2, 0.4,
			// 0.6, then drops back to 0.4.
			originalMag -= .2f;
			originalMag = UnityEngine.Mathf.Max(0, originalMag);
		}
		//else if the target has move more than in the previous frame
		else if (originalMag < mag)
		{
			originalMag += .2f;
			originalMag = UnityEngine.Mathf.Min(2, originalMag);
		}
		//sets the Forward width in the animator to the amound of change in the distance traveled
		animator.SetFloat("Forward", originalMag);
		//sets the given position to originalPos
		originalPos = currentPos;
		if (isDelay) {
			// For the first 1.5 seconds of the pause the boss does nothing.
			time += UnityEngine.Time.deltaTime;

			if (time < 1.5f) {
			} else if (time < 3f) {
				// Adding deltaTime a second time makes time advance at double rate here, so the
				// 1.5 to 3 window lasts about 0.75 seconds of real time.
				time += UnityEngine.Time.deltaTime;

				// Smoothing rotation
				UnityEngine.Vector3 vectorForward = transform.TransformDirection (UnityEngine.Vector3.forward);
				UnityEngine.Vector3 vectorPlayer = player.transform.position - transform.position;
				float desiredRotation = UnityEngine.Vector3.Angle (vectorForward, new UnityEngine.Vector3 (vectorPlayer.x, vectorForward.y, vectorPlayer.z));

				// RotateTowards turns at most 0.1 radian per frame toward the player. Using
				// forward's own y keeps the turn horizontal.
				UnityEngine.Vector3 recalibrateRotation = UnityEngine.Vector3.Normalize (UnityEngine.Vector3.RotateTowards (vectorForward, new UnityEngine.Vector3 (vectorPlayer.x, vectorForward.y, vectorPlayer.z), 0.1f, 0)); // The last is magnitude

				transform.forward = recalibrateRotation;
				// The boss creeps forward at 2 units per second along its new facing.
				transform.position = transform.position + UnityEngine.Time.deltaTime * 2 * recalibrateRotation;
			} else {
				// Restores normal animation speed, which ram leaves at 0.1 or 0.
				animator.speed = 1;
				isDelay = false;
				time = 0;
			}
		} else {
			// Outside the pause, time only counts up inside the pause branch, so this reset rarely
			// does anything.
			if (time > 6) {
				time = 0;
			}
			// The enraged phase starts below one third of maxHealth; for example, with maxHealth
			// 3000 it begins below 1000. This is also the only death check, so death waits while a
			// pause runs.
			if (health < maxHealth / 3) {
				if (health <= 0) {
					health = 0;
					// Unity destroys the object at the end of the frame, so the rest of this
					// Update still runs.
					death();
				}
				UnityEngine.Color bossColour = bossRend.material.GetColor("_Color");
				// These counts are raised every enraged frame. They take effect on the next
				// missile volley and on the next melee exit check.
				maxMissiles = 6;
				maxMelee = 4;

				// Blue and green each drop by 0.5 per second while blue is above 0, leaving red.
				// Green is gated by blue's test, so it stops when blue does.
				if (bossColour.b > 0) {
					bossColour.b = bossColour.b - UnityEngine.Time.deltaTime / 2;
					bossColour.g = bossColour.g - UnityEngine.Time.deltaTime / 2;
					bossRend.material.SetColor ("_Color", bossColour);
				}

				// The smoke is spawned once and not parented, so it stays where it appeared. The
				// reference is kept so death can destroy it.
				if (smoke == null) {
					UnityEngine.GameObject smokeLVar = (UnityEngine.GameObject)Instantiate(smokeTemplate, transform.TransformPoint(new UnityEngine.Vector3(0, 2.5f, 0)), transform.rotation);
					smoke = smokeLVar;
				}
				isEnraged = true;
			}

			// Attacks raise isDecidingToMove when they finish. Converting it here, ahead of the
			// isDecidingAttack block, means the next attack is picked in the first frame this
			// branch runs again.
			if (isDecidingToMove) {
				isDecidingAttack = true;
				isDecidingToMove = false;
			}

			if (isMoving) {
				// lol this isn't even used
			}

			if (isDecidingAttack) {
				// This is the full 3D distance, including height.
				float dist = UnityEngine.Vector3.Distance(player.transform.position, transform.position);
				float pl_far = M_distance.far(dist);
				float pl_medium = M_distance.medium(dist);
				float pl_near = M_distance.near(dist);

				// Each attack gets three rule strengths, which calculateDesirability merges into a
				// score between 12.5 and 87.5.
				float melee_undesirable = calculateUndesirableMelee(pl_far, pl_medium, pl_near);
				float melee_desirable = calculateDesirableMelee(pl_far, pl_medium, pl_near);
				float melee_very_desirable = calculateVeryDesirableMelee(pl_far, pl_medium, pl_near);
				float desirabilityMelee = calculateDesirability(melee_undesirable, melee_desirable, melee_very_desirable);

				float ram_undesirable = calculateUndesirableRam(pl_far, pl_medium, pl_near);
				float ram_desirable = calculateDesirableRam(pl_far, pl_medium, pl_near);
				float ram_very_desirable = calculateVeryDesirableRam(pl_far, pl_medium, pl_near);
				float desirabilityRam = calculateDesirability(ram_undesirable, ram_desirable, ram_very_desirable);

				float missile_undesirable = calculateUndesirableMissile(pl_far, pl_medium, pl_near);
				float missile_desirable = calculateDesirableMissile(pl_far, pl_medium, pl_near);
				float missile_very_desirable = calculateVeryDesirableMissile(pl_far, pl_medium, pl_near);
				float desirabilityMissile = calculateDesirability(missile_undesirable, missile_desirable, missile_very_desirable);

				float laser_undesirable = calculateUndesirableLaser(pl_far, pl_medium, pl_near);
				float laser_desirable = calculateDesirableLaser(pl_far, pl_medium, pl_near);
				float laser_very_desirable = calculateVeryDesirableLaser(pl_far, pl_medium, pl_near);
				float desirabilityLaser = calculateDesirability(laser_undesirable, laser_desirable, laser_very_desirable);

				if (isEnraged) {
					// Laser is weighed only in the enraged phase. Every comparison is strict, so a
					// score equal to ram's loses to ram.
					if (desirabilityMelee > desirabilityLaser) {
						if (desirabilityMelee > desirabilityMissile) {
							if (desirabilityMelee > desirabilityRam) {
								isMelee = true;
							} else {
								isRamming = true;
							}
						} else {
							if (desirabilityMissile > desirabilityRam) {
								isMissile = true;
							} else {
								isRamming = true;
							}
						}
					} else {
						if (desirabilityLaser > desirabilityMissile) {
							if (desirabilityLaser > desirabilityRam) {
								isLasering = true;
							} else {
								isRamming = true;
							}
						} else {
							if (desirabilityMissile > desirabilityRam) {
								isMissile = true;
							} else {
								isRamming = true;
							}
						}
					}
				} else {
					// Example: with near 0, medium 1 and far 0 after a melee, melee scores 12.5,
					// missile 87.5 and ram 87.5. The tie with ram picks ram.
					if (desirabilityMelee > desirabilityMissile) {
						if (desirabilityMelee > desirabilityRam) {
							isMelee = true;
						} else {
							isRamming = true;
						}
					} else {
						if (desirabilityMissile > desirabilityRam) {
							isMissile = true;
						} else {
							isRamming = true;
						}
					}
				}
				// Clearing this makes the decision happen once. The chosen flag's block below
				// starts in this same frame.
				isDecidingAttack = false;
			}

			if (isMissile) {
				// missileTime is 0 only on the first frame of the attack, so the volley fires
				// once. After 5 seconds control returns to the decision step, with no pause.
				if (missileTime == 0)
				{
					shootMissiles();
					lastAttack = "missile";
				}

				missileTime += UnityEngine.Time.deltaTime;
				if (missileTime > 5) {
					isDecidingToMove = true;
					isMissile = false;
					missileTime = 0;
				}
			}

			if (isMelee) {
				// useMelee sets its own exit flags once maxMelee swings have started.
				useMelee();
				lastAttack = "melee";
			}

			if (isRamming) {
				// For the first 3 seconds the boss turns toward the player at 2 radians per
				// second; after that ram charges. ram zeroes seekingTime on arrival.
				seekingTime += UnityEngine.Time.deltaTime;
				if(seekingTime < 3){
					angularSpeed = 2;
					isSeekingTarget = true;
				} else{
					angularSpeed = maxAngularSpeed;
					isSeekingTarget = false;
				}

				ram();
				lastAttack = "ram";
			}

			if (isLasering) {
				// Laser Chargealizziation
				if (laserNotPlayed && laserTime < 5) {
					UnityEngine.AudioSource.PlayClipAtPoint(laserChargingSound, transform.position);
					laserNotPlayed = false;
				}

				// Timer
				laserTime += UnityEngine.Time.deltaTime;
				// Smoothing
				if (laserTime < 5) {
					// Tracking is slow, at 2 radians per second, for the first 5 seconds, then
					// uses maxAngularSpeed.
					angularSpeed = 2;
				} else {
					angularSpeed = maxAngularSpeed;
				}
				shootLaser();

				// For emite sounds
				if (! laserShootingPlayed && laserTime >= 5.5) {
					// laserShootingPlayed keeps the shoot sound to one play per attack, starting
					// at 5.5 seconds.
					UnityEngine.AudioSource.PlayClipAtPoint(laserShootSound, transform.position);
					laserShootingPlayed = true;
				}

				// After 11 seconds the laser component is switched off, every laser flag is reset
				// for the next laser attack, and a pause follows.
				if (laserTime > 11) {
					((laserCharging)laser.GetComponent(typeof(laserCharging))).disableLaser();
					((laserCharging)laser.GetComponent(typeof(laserCharging))).enabled = false;
					laserShootingPlayed = false;
					isLasering = false;
					laserTime = 0;
					laserNotInit = true;

					isDecidingToMove = true;
					laserNotPlayed = true;
					isDelay = true;
				}
				// This is written on every laser frame, not just the first.
				lastAttack = "laser";
			}
		}

		// The spawning of animals, once at each 1000 HP mark.
		if (health <= 2000 && !spawnedAt2000) {
			spawnedAt2000 = true;
			animalSpawn();
		}
		if (health <= 1000 && !spawnedAt1000) {
			spawnedAt1000 = true;
			animalSpawn();
		}
	}

	public virtual void OnGUI() {
		// The bar appears only once the player has been detected.
		if (!isDetecting) {
			int screenHeight = UnityEngine.Screen.height;
			int screenWidth = UnityEngine.Screen.width;
			// health bar starting x and y
			float barX = screenWidth * 0.025f;
			float barY = screenHeight * 0.03f;
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(barX, barY, screenWidth * 0.95f, 28), bossEmptyHealthTex);
			// The fill width scales with health: on a 1920-pixel screen at half health it is 1920
			// × 0.475 = 912 pixels, drawn over the empty bar.
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(barX, barY, screenWidth*(health / maxHealth * 0.95f), 28), bossHealthTex);
		}
	}

	#endregion

	public virtual void shootLaser() {
		// Init runs on the first call of each laser attack; the component is then enabled on every
		// call.
		if (laserNotInit) {
			((laserCharging)laser.GetComponent(typeof(laserCharging))).init();
			laserNotInit = false;
		}
		((laserCharging)laser.GetComponent(typeof(laserCharging))).enabled = true;
		// move towards player
		UnityEngine.Vector3 directionToPlayer = player.transform.position - transform.position;
		// The step is the most radians the facing may turn this frame. A maxMagnitudeDelta of 0
		// keeps the forward vector's length.
		float step = angularSpeed * UnityEngine.Time.deltaTime;
		// Keeping forward's y limits the turn to the horizontal plane.
		UnityEngine.Vector3 newDir = UnityEngine.Vector3.RotateTowards(transform.forward, new UnityEngine.Vector3(directionToPlayer.x, transform.forward.y, directionToPlayer.z), step, 0);
		this.gameObject.transform.forward = newDir;
	}

	public virtual void ram() {
		// Seeking frames aim and wind up; the remaining frames charge.
		if (isSeekingTarget) {
			animator.SetBool("Melee", true);
			if (backBurner == null) {
				// The back burner sits 2 units up and slightly behind the boss, in local space.
				UnityEngine.Vector3 pBA = transform.TransformPoint(0, 2, -1.0F/6.0F);
				UnityEngine.GameObject backBurnerLVar = (UnityEngine.GameObject)Instantiate (backBurnerTemplate, pBA, transform.rotation);
				backBurner = backBurnerLVar;
			}
			// The particle size grows by 5.5/3 per second until it reaches 7, which takes about
			// 3.8 seconds from 0.
			if (backBurner.particleEmitter.maxSize < 7) {
				backBurner.particleEmitter.maxSize = backBurner.particleEmitter.maxSize + UnityEngine.Time.deltaTime * 5.5f / 3;
			}
			// The back burner is not parented, so it is moved with the boss every frame.
			backBurner.transform.position = transform.TransformPoint(0, 2, -1.0F/6.0F);
			// Look at target
			animator.speed = 0.1f;
			if (seekingTime > 2.8424f) { // (44/59) s
				// The wind-up animation is frozen for the last part of seeking.
				animator.speed = 0;
			}
			UnityEngine.Vector3 directionToTarget = player.transform.position - transform.position;
			float step = angularSpeed * UnityEngine.Time.deltaTime;
			UnityEngine.Vector3 newDir = UnityEngine.Vector3.RotateTowards(transform.forward, new UnityEngine.Vector3(directionToTarget.x, transform.forward.y, directionToTarget.z), step, 0);
			transform.forward = newDir;
			// Find railgun target
			UnityEngine.Vector3 playerPosition = player.transform.position;
			// Both points share the boss's height, so the direction is horizontal.
			UnityEngine.Vector3 directionRail = UnityEngine.Vector3.Normalize(new UnityEngine.Vector3(playerPosition.x, transform.position.y, playerPosition.z) - transform.position);
			// The target stops 2 units short of the player; for example, with the player 10 units
			// ahead, the charge ends 8 units ahead.
			ramTarget = new UnityEngine.Vector3(playerPosition.x, transform.position.y, playerPosition.z) - (directionRail * 2.0F);
			// Local forward tilted downward, used as the pitch target during the charge.
			lean = transform.TransformDirection(0, -0.5F, 1);
		} else {
			// playedSound is temporary fix for weird audio with repeated PlayClipAtPoint
			if (!playedSound) {
				// The sound plays once per charge; playedSound is cleared on arrival.
				UnityEngine.AudioSource.PlayClipAtPoint(ramForwardSound, transform.position);
				playedSound = true;
			}
			backBurner.transform.position = transform.TransformPoint(0, 2, -1.0F/6.0F);
			float step = ramSpeed * UnityEngine.Time.deltaTime;
			// MoveTowards returns exactly ramTarget once the step covers the remaining distance,
			// which the equality test below relies on.
			UnityEngine.Vector3 newPos = UnityEngine.Vector3.MoveTowards(transform.position, ramTarget, step);
			
			// Smooth
			float smooth = 1.5F * UnityEngine.Time.deltaTime;
			// The boss pitches toward lean at up to 1.5 radians per second while moving.
			transform.forward = UnityEngine.Vector3.RotateTowards(transform.forward, lean, smooth, 0);
			
			this.gameObject.transform.position = newPos;
			// Arrival cleans up the back burner, resets the timers and flags, checks for a hit,
			// and starts a pause.
			if(transform.position == ramTarget) {
				UnityEngine.Object.Destroy(backBurner);
				animator.speed = 1;
				isRamming = false;
				isSeekingTarget = false;
				isDecidingToMove = true;
				playedSound = false;
				seekingTime = 0;
				
				// Ram hit detection
				UnityEngine.Vector3 attackDirection = transform.InverseTransformPoint(player.transform.position);

				// The player's position in the boss's local frame; z ≥ 0 means in front of the
				// boss.
				if (attackDirection.z >= 0) {
					attackDirection = new UnityEngine.Vector3(attackDirection.x, 0, attackDirection.z);
					float attackAngle = UnityEngine.Vector3.Angle(attackDirection, new UnityEngine.Vector3(0, 0, 1));
					// A hit needs the player within 4 local units on the flattened plane and
					// within 50 degrees of forward. Local units scale with the transform's scale.
					if (UnityEngine.Vector3.Magnitude(attackDirection) < 4 && attackAngle < 50) {
						ImpactContainer impact = new ImpactContainer(transform.position);
						damageDisplay.transform.SendMessage("DisplayImpact", impact);
						player.transform.SendMessage("ApplyDamage", ramDamage, UnityEngine.SendMessageOptions.DontRequireReceiver);
					}
				}

				// Lean code
				lean = transform.TransformDirection(new UnityEngine.Vector3(0, 0.5f, 1));
				// Tilts the boss upward from its current facing after the charge.
				transform.forward = lean;

				// Laugh at player stuff
				animator.SetBool("Melee", false);
				// Every ram ends with a pause before the next decision.
				isDelay = true;
			}
		}
	}

	public virtual void dealDamage(int dmg) {
		// Health has no lower bound here; death and the enraged phase are handled in Update.
		health -= dmg;
	}

	public virtual void shootMissiles() {
		UnityEngine.Vector3 p = transform.position;
		// Pivot at the boss's XZ position and a world height of 5.
		UnityEngine.Vector3 R = new UnityEngine.Vector3(p.x, 5, p.z);
		for (int i = 0; i < maxMissiles; i++) {
			// Bullets are spread evenly: 3 missiles get 0, 120 and 240 degrees; 6 get 60-degree
			// steps.
			float theta = (360.0f / maxMissiles) * i;
			// Every bullet spawns at the same local offset on the boss.
			UnityEngine.Vector3 pB = transform.TransformPoint(2 * 0.0193f, 1.3367f, 0.0f);
			UnityEngine.GameObject bullet = (UnityEngine.GameObject)Instantiate (theBullet, pB, transform.rotation);
			// Each bullet starts pointing along the boss's up direction.
			bullet.transform.forward = transform.TransformDirection (0, 1, 0);
			// Rotating around a vertical axis through R moves and turns each bullet by its own
			// theta.
			bullet.transform.RotateAround(R, UnityEngine.Vector3.up, theta);
			// A point 4 units up and 8 units forward in the bullet's rotated frame, so it differs
			// per bullet. It is passed with the player to updateTarget.
			UnityEngine.Vector3 pB2 = bullet.transform.TransformPoint(0, 4, 8);
			((Missle)bullet.GetComponent(typeof(Missle))).updateTarget(player, pB2);
		}
	}

	//meleeTime is used to set up how long each animation stays
	public virtual void useMelee() {
		// Cached once so every step of this call uses the same frame time.
		float deltaTime = UnityEngine.Time.deltaTime;
		//the player's position is stored so the enemy doesn't have to call findchild multiple times
		UnityEngine.Vector3 playerPosition = player.transform.position;
		//distance between enemy and player is stored locally to reduce calls
		float distance = UnityEngine.Vector3.Distance(playerPosition, transform.position);
		// if they're currently attacking
		if (animatingMelee) {
			//the time since animation started is added to the stored value of meleetime, which is later used to determine both
			// how long each animation stays and the window for the melee to actually hit
			meleeTime = meleeTime + deltaTime;
			//when meleetime exceeds 1.4, the animation ends and they goes back to normal
			if (meleeTime > 1.4f) {
				// to ensure melee values are reset
				meleeTime = 0;
				// Ending the swing clears the animator flag; the next swing can start on a later
				// call.
				animator.SetBool("Melee", false);
				animatingMelee = false;
				//otherwise if the animation is currently going but hasn't exceeded the timer and hasn't hit the player yet
			} else if (meleeTime > 0.42f && playerNotYetHit) {
				// The player's position in the boss's local frame, used for the cone test.
				UnityEngine.Vector3 attackDirection = transform.InverseTransformPoint(playerPosition);
				//to ensure no melee attacks when they're behind the player, val is true if they're in front, false if behind
				float angle = UnityEngine.Vector3.Angle(new UnityEngine.Vector3(attackDirection.x, 0, attackDirection.z), new UnityEngine.Vector3(0, 0, 1));
				// to ensure no attacks from extreme range away from the player
				float horizontalDistance = UnityEngine.Vector3.Distance(playerPosition, transform.position);
				// A hit needs local x below 1, a flattened angle within meleeAngle (about 29.7
				// degrees), and a full 3D distance of at most 6. It is tested only between 0.42
				// and 1.4 seconds into the swing.
				if (attackDirection.x < 1 && angle <= meleeAngle && horizontalDistance <= 6 && horizontalDistance >= 0) {
					//this bool makes it so the player can only be hit once per animation, and is reset to true every time an animation starts
					playerNotYetHit = false;
					ImpactContainer impact = new ImpactContainer(transform.position);
					damageDisplay.transform.SendMessage("DisplayImpact", impact);
					player.transform.SendMessage("ApplyDamage", meleeDamage, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
		} else {
			// if they're not attacking but are in range
			if (distance < 3.5f) {
				// Facing is flattened so the swing stays level.
				UnityEngine.Vector3 vFP = player.transform.position - transform.position;
				transform.forward = new UnityEngine.Vector3(vFP.x, 0, vFP.z);
				//a call to animate the melee's cool dance is made here, which ends on its own terms in 1.4 seconds
				//the timer is increased at the same time to keep everything in sync
				animator.SetBool("Melee", true);
				// From here the swing is timed by the animatingMelee branch above.
				animatingMelee = true;
				//this bool makes it so the player can only be hit once per animation, and is reset to true every time an animation starts
				playerNotYetHit = true;
				UnityEngine.AudioSource.PlayClipAtPoint(slashSound, transform.position);
				//the value of "melee count" is incremented 
				meleeCount++;
				//if the enemy isn't attacking
			} else {
				// calculate dir to player
				UnityEngine.Vector3 dirToPlayer = player.transform.position - transform.position;
				// if player is at side
				if(UnityEngine.Vector3.Angle(transform.forward, new UnityEngine.Vector3(dirToPlayer.x, 0, dirToPlayer.z)) > (2.0f * UnityEngine.Time.deltaTime) * 180) {
					// Reached when the horizontal angle to the player exceeds 360 × deltaTime
					// degrees, which is 6 degrees at 60 fps. Each such frame turns at most 2 ×
					// deltaTime radians, about 1.9 degrees at 60 fps.
					float step = 2 * UnityEngine.Time.deltaTime;
					
					// smooth
					UnityEngine.Vector3 newDir = UnityEngine.Vector3.RotateTowards(transform.forward, new UnityEngine.Vector3(dirToPlayer.x, transform.forward.y, dirToPlayer.z), step, 0.0f);
					transform.forward = newDir;
				} else {
					// Move towards player
					UnityEngine.Vector3 vectorTarget = UnityEngine.Vector3.Normalize(playerPosition - transform.position);
					UnityEngine.Vector3 direction = new UnityEngine.Vector3(vectorTarget.x, 0, vectorTarget.z);
					// vectorTarget is normalised before y is dropped, so when the player is higher
					// or lower the walk is slower by the horizontal share.
					transform.forward = direction;
					// stops them short of the player so they don't keep walking awkwardly
					// if they're going to go past the player, they teleport to the right spot and call it a day
					if (moveSpeed * deltaTime >= distance) {
						// If the step would pass the player, the boss lands on the player's
						// position, height included.
						transform.position = playerPosition;
					} else {
						transform.position = transform.position + (deltaTime * moveSpeed * direction);
					}
				}
			}
		}

		// Swings are counted when they start, so the attack exits on the call that starts the
		// maxMelee-th swing, then pauses.
		if (meleeCount >= maxMelee) {
			isMelee = false;
			isDecidingToMove = true;
			meleeCount = 0;
			isDelay = true;
		}
	}

	#region playDesire

	/// <summary>
	/// One flag is 1 and the other 0, depending on whether the last attack was melee. The list
	/// keeps the pairwise mins and the loop takes their maximum from a floor of 0, so with
	/// memberships between 0 and 1 the result is max(far, medium) either way.
	/// </summary>
	public virtual float calculateUndesirableMelee(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "melee") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_far, undesirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_far, desirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_medium, undesirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_medium, desirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability)
			{
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Gives the near membership only when the last attack was melee, and 0 otherwise.
	/// </summary>
	public virtual float calculateDesirableMelee(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "melee") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_near, undesirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability)
			{
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Gives the near membership when the last attack was not melee, and 0 after a melee; a close
	/// player then scores toward 87.5.
	/// </summary>
	public virtual float calculateVeryDesirableMelee(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "melee") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_near, desirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Nonzero only after a ram, when it gives the largest of the three memberships; this pushes
	/// ram toward 12.5.
	/// </summary>
	public virtual float calculateUndesirableRam(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "ram") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_far, undesirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_medium, undesirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_near, undesirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// When the last attack was not a ram, gives max(near, far); after a ram it gives 0.
	/// </summary>
	public virtual float calculateDesirableRam(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "ram") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_near, desirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_far, desirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Gives the medium membership unless the last attack was a ram.
	/// </summary>
	public virtual float calculateVeryDesirableRam(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "ram") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_medium, desirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Only after a missile attack does this give max(far, near); otherwise it is 0.
	/// </summary>
	public virtual float calculateUndesirableMissile(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "missile") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_far, undesirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_near, undesirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// The rules mix both flags: when the last attack was not a missile it gives max(near, far),
	/// and after a missile it gives the medium membership.
	/// </summary>
	public virtual float calculateDesirableMissile(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "missile") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_near, desirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_medium, undesirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_far, desirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Gives the medium membership unless the last attack was a missile attack.
	/// </summary>
	public virtual float calculateVeryDesirableMissile(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "missile") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_medium, desirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Always includes the near membership, because both flags appear with it; after a laser it
	/// also includes medium.
	/// </summary>
	public virtual float calculateUndesirableLaser(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "laser") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_near, undesirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_near, desirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_medium, undesirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Gives the medium membership unless the last attack was the laser.
	/// </summary>
	public virtual float calculateDesirableLaser(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "laser") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_medium, desirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// Pairs far with both flags, so it always gives the far membership whatever the last attack
	/// was.
	/// </summary>
	public virtual float calculateVeryDesirableLaser(float pl_far, float pl_medium, float pl_near) {
		float undesirable;
		undesirable = 0;
		float desirable;
		desirable = 0;
		if (lastAttack == "laser") {
			undesirable = 1;
			desirable = 0;
		} else {
			undesirable = 0;
			desirable = 1;
		}
		float desirability = 0;
		System.Collections.ArrayList LairQ = new System.Collections.ArrayList();
		float LvarAlpha = UnityEngine.Mathf.Min(pl_far, desirable);
		LairQ.Add(LvarAlpha);
		LvarAlpha = UnityEngine.Mathf.Min(pl_far, undesirable);
		LairQ.Add(LvarAlpha);
		for (int i = 0; i < LairQ.Count; i++) {
			float qC = ((float)LairQ[i]);
			if (qC > desirability) {
				desirability = ((float)LairQ[i]);
			}
		}
		return desirability;
	}
	
	/// <summary>
	/// A weighted average placing the three strengths at 12.5, 50 and 87.5; for example, 0, 0.5 and
	/// 0.5 give (25 + 43.75) / 1 = 68.75. If all three are 0, float division gives NaN, and every
	/// &gt; comparison with NaN is false.
	/// </summary>
	public virtual float calculateDesirability(float undesirable, float desirable, float veryDesirable) {
		float result = ((12.5f * undesirable) + (50f * desirable) + (veryDesirable * (87.5f))) / (undesirable + desirable + veryDesirable);
		return result;
	}
#endregion
	
	/// <summary>
	/// Everything the boss spawned is removed before the boss itself, so nothing it created is left
	/// behind.
	/// </summary>
	public virtual void death() {
		// Each instantiated thingy has its own functions.
		UnityEngine.Object.Instantiate (deathTemplate, transform.position + new UnityEngine.Vector3 (0f, 5f, 0f), transform.rotation);
		UnityEngine.AudioSource.PlayClipAtPoint(deathSound, transform.position);

		// Make player immortal on player boss death
		((playerHealth)UnityEngine.GameObject.Find("/First Person Controller").GetComponent(typeof(playerHealth))).immortal = true;

		// Smoke destroyed
		UnityEngine.Object.Destroy(smoke);
		// Laser Destroyed
		((laserCharging)laser.GetComponent(typeof(laserCharging))).cleanUp();
		// Back burner gone
		UnityEngine.Object.Destroy(backBurner);

		// The destroy takes effect at the end of the frame.
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Has to be started as a coroutine. It applies damage 7 times, 0.5 seconds apart, starting 0.5
	/// seconds in; damage 10 totals 70 over 3.5 seconds, with the same container sent each tick.
	/// </summary>
	public virtual System.Collections.IEnumerator dotDamage(int damage) {
		Container containerE = new Container (damage, transform, "enemy", "dots");
		int count = 0;
		while (count < 7) {
			yield return new UnityEngine.WaitForSeconds(0.5f);
			health -= damage;
			damageDisplay.transform.SendMessage ("DisplayDamage", containerE);
			count++;
		}
	}

	public virtual void animalSpawn() {
		// Sent with default options, so Unity logs an error if nothing on animalManager receives
		// RespawnAnimals.
		animalManager.SendMessage("RespawnAnimals");
	}
}
