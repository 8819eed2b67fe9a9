/*
 * Runs a charge-then-fire laser. init spawns a shrinking charging effect and sets animator flags.
 * Once runningTime has passed, Update swaps that effect for a discharge burst and rebuilds a beam
 * toward the player every frame, damaging the player on some of the frames the beam hits them.
 * disableLaser removes the beam and its effect and flips animator flags, and cleanUp destroys
 * everything spawned along with this object.
 */
using System;

[Serializable]
public class laserCharging : UnityEngine.MonoBehaviour
{
	public float runningTime;
	public UnityEngine.GameObject chargingTemplate;
	public UnityEngine.GameObject dischargeTemplate;
	public UnityEngine.GameObject laserTemplate;
	public UnityEngine.GameObject laserEffectTemplate;
	public UnityEngine.GameObject player;
	public UnityEngine.GameObject damageDisplay;
	public float laserDamage;

	private float time;
	private UnityEngine.GameObject charging;
	private UnityEngine.GameObject discharge;
	private UnityEngine.GameObject laser;
	private UnityEngine.GameObject laserEffect;
	private bool notInstantiated;
	private UnityEngine.Animator animator;
	private int count;
	public bool start;
	public System.Boolean neverAgain;
	public float startTime;
	public laserCharging()
	{
		this.notInstantiated = true;
		// Starts at 2, so the first frame the beam hits the player only raises it to 3 and damage
		// lands on the second; after that the counter runs 0, 1, 2, 3, so damage repeats every
		// fourth hitting frame.
		this.count = 2;
		this.neverAgain = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// init must run first, because Update reads charging and animator and only init assigns
		// them.
		this.time += UnityEngine.Time.deltaTime;
		if (this.time >= 0 && this.time < 5.5F) {
			UnityEngine.ParticleSystem particles = (UnityEngine.ParticleSystem)this.charging.GetComponent(typeof(UnityEngine.ParticleSystem));
			// Shrinks linearly from 3.61 at time 0 to about 0.74 at 5.5 seconds, when this branch
			// stops.
			particles.startSize = 3.61F - (0.522F * this.time) ; 
			this.charging.transform.position = this.transform.position;
		}
		else {
			// Runs once per init, and not before 5.5 seconds even if runningTime is shorter,
			// because it sits in the else branch.
			if (this.time >= this.runningTime && this.notInstantiated) {
				this.animator.SetBool("Range", false);
 				this.animator.SetBool("Charged", true);
				UnityEngine.Object.Destroy(this.charging);
				UnityEngine.GameObject discharge1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.dischargeTemplate, this.transform.position, this.transform.rotation);
				this.discharge = discharge1;
				this.notInstantiated = false;
			}
		}
		if (this.discharge != null) {
			UnityEngine.ParticleSystem particles2 = (UnityEngine.ParticleSystem)this.discharge.GetComponent(typeof(UnityEngine.ParticleSystem));
			if (!particles2.IsAlive()) {
				UnityEngine.Object.Destroy(this.discharge);
			}
		}
		// The beam object is replaced every frame: the previous one is destroyed and a new one is
		// made if the ray hits.
		if (this.time >= this.runningTime) {
			if (this.laser != null) {
 				UnityEngine.Object.Destroy(this.laser);
			}
			UnityEngine.Vector3 positionInGOSpace = this.transform.InverseTransformPoint(this.player.transform.position);
			// In local space, the player's position has x dropped and z clamped to at least zero,
			// so the beam stays in the local Y-Z plane and never aims behind this object.
			if (positionInGOSpace.z < 0) {
				positionInGOSpace.z = 0;
 			}
			UnityEngine.Vector3 laserdir = new UnityEngine.Vector3(0, positionInGOSpace.y, positionInGOSpace.z);
			laserdir = this.transform.TransformDirection(laserdir);
			UnityEngine.GameObject laser1 = null;
			UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
			if (UnityEngine.Physics.Raycast(this.transform.position, laserdir, out hit)) {
				UnityEngine.Vector3 point = hit.point;
				UnityEngine.Vector3 hitPointTransformedIntoGoSpace = this.transform.InverseTransformPoint(point);
 				laser1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.laserTemplate, this.transform.position, this.transform.rotation);
				VolumetricLines.VolumetricLineBehavior line = (VolumetricLines.VolumetricLineBehavior)laser1.GetComponent(typeof(VolumetricLines.VolumetricLineBehavior));
				// The line end is in local space and reaches 20 percent past the hit point.
				line.m_endPos = (this.transform.InverseTransformPoint(point)*1.2F);
				if (this.laserEffect == null) {
					this.laserEffect = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.laserEffectTemplate, point, this.transform.rotation);
 				}
				else {
					this.laserEffect.transform.position = point;
				}
				if (hit.collider.CompareTag("Player")) {
					if (this.count > 2) {
						ImpactContainer impCont= new ImpactContainer(this.transform.position);
						this.damageDisplay.transform.SendMessage("DisplayImpact", impCont);
						hit.collider.transform.SendMessage("ApplyDamage", (int)this.laserDamage, UnityEngine.SendMessageOptions.DontRequireReceiver);
						this.count = 0;
					}
					else {
						this.count++;
 					}
				}
			}
			else {
				if (this.laserEffect != null) {
					UnityEngine.Object.Destroy(this.laserEffect);
				}
			}
			// This runs after the hit-point placement above, so a remaining effect ends the frame
			// at the player's position projected into the same local plane.
			if (this.laserEffect != null)
				this.laserEffect.transform.position = this.transform.TransformPoint(new UnityEngine.Vector3(0, positionInGOSpace.y, positionInGOSpace.z));
			this.laser = laser1;
		}
 
	}

	public virtual void init()
	{
		UnityEngine.GameObject charging1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.chargingTemplate, this.transform.position, this.transform.rotation);
		this.charging = charging1;
		this.animator = (UnityEngine.Animator)this.GetComponentInParent(typeof(UnityEngine.Animator));
 		this.animator.SetBool("Range", true);
 		this.animator.SetBool("Lasered", false);
		// Resetting time and notInstantiated lets the same object charge again and spawn a new
		// discharge.
		this.time = 0;
		this.notInstantiated = true;
	}

	public virtual void disableLaser()
	{
		UnityEngine.Object.Destroy(this.laserEffect);
		UnityEngine.Object.Destroy(this.laser);
		// Only the visuals and animator flags change here; Update keeps rebuilding the beam while
		// time is past runningTime.
		this.animator.SetBool("Lasered", true);
 		this.animator.SetBool("Charged", false);
	}

	public virtual void cleanUp()
	{
		UnityEngine.Object.Destroy(this.charging);
		UnityEngine.Object.Destroy(this.discharge);
		UnityEngine.Object.Destroy(this.laser);
		UnityEngine.Object.Destroy(this.laserEffect);
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
