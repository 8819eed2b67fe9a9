// The launchers and what their bullets do to enemies.
using System.Linq;
using UnityEngine;
using Xunit;

// Counts the AIShoot volleys that reach an enemy.
public class ShotCounter : MonoBehaviour
{
	/// <summary>
	/// Unity's SendMessage reaches every component on the object that has a matching method, so
	/// this counts AIShoot calls sent to the enemy.
	/// </summary>
	public int volleys;
	void AIShoot(int target) { volleys++; }
}

public class WeaponTests
{
	// Stage 1 without the manager's enemies, holding the animal picked up at (x, z), selected.
	static void Holding(float x, float z)
	{
		Enemies.Quiet(1);
		// Key 1 selects the first slot, where a newly picked-up animal lands.
		Game.Do("move \"/First Person Controller\" " + x + " 1 " + z, "wait 0.1", "key e", "key 1", "wait 0.1");
	}

	[Fact]
	public void StoneAndEffectBulletsHitEnemies()
	{
		Enemies.Quiet(1);
		Enemy stoned = Enemies.Spawn(false, 0, 6).GetComponent<Enemy>();
		// The stone fired at an enemy six units ahead takes 20 of its 100.
		Game.Do("wait 0.1", "click 0", "wait 0.5");
		Assert.Equal(80, stoned.health);
		Assert.True(Game.Shows("-20"));

		// The cat is picked up at (-5.71, -1.85); 69 = 100 - 10 for the hit - 3 × 7 for three
		// poison ticks within four seconds.
		Holding(-5.71f, -1.85f);
		Enemy cat = Enemies.Spawn(false, -5.71f, 5).GetComponent<Enemy>();
		Game.Do("click 0", "wait 0.5");
		Assert.True(Game.Shows("Poison Icon"));
		Game.Do("wait 3.5");
		Assert.Equal(100 - 10 - 7 * 3, cat.health);

		Holding(0, -6);
		Enemy goat = Enemies.Spawn(false, 0, 1).GetComponent<Enemy>();
		Behaviour rig = (Behaviour)goat.GetComponentInChildren(typeof(RAIN.Core.AIRig));
		// The goat's stun disables the enemy's AIRig within 0.3 s, and the rig is enabled again by
		// 1.8 s.
		Game.Do("click 0", "wait 0.3");
		Assert.False(rig.enabled);
		Assert.True(Game.Shows("Stun Icon"));
		Game.Do("wait 1.5");
		Assert.True(rig.enabled);

		Holding(-5.71f, 1.85f);
		GameObject chicken = Enemies.Spawn(false, -5.71f, 8);
		ShotCounter shots = chicken.AddComponent<ShotCounter>();
		// Confusion turns the chicken-hit enemy off its heading and makes it shoot seven volleys
		// in 3 s, after which the icon is gone.
		Game.Do("click 0", "wait 0.5");
		Assert.True(Game.Shows("Confused Icon"));
		Assert.NotEqual(0, chicken.transform.eulerAngles.y);
		Game.Do("wait 2.5");
		Assert.Equal(7, shots.volleys);
		Assert.False(Game.Shows("Confused Icon"));
	}

	[Fact]
	public void CowMarksItsLandingThenExplodesOnEveryBodyAround()
	{
		Holding(3.53f, 4.85f);
		// Selecting the cow shows its landing marker and switches to the projectile crosshair
		// before any shot is fired.
		Assert.NotNull(GameObject.Find("LandingZone(Clone)"));
		Assert.Equal(true, changeCamera.projectileCrossHair);
		Enemy a = Enemies.Spawn(false, 3.53f, 11).GetComponent<Enemy>();
		Enemy b = Enemies.Spawn(false, 5, 12).GetComponent<Enemy>();
		// b stands still, so that only the blast moves it.
		((Behaviour)b.GetComponentInChildren(typeof(RAIN.Core.AIRig))).enabled = false;
		Vector3 was = b.transform.position;
		Game.Do("click 0", "wait 0.5");
		float angle = Game.Get<projectileLight>("/First Person Controller/Arm/cow").angle;
		// The launch angle lies between 1 and 45 degrees; each enemy in range loses 40, the still
		// one is pushed at least a unit, and the payload keeps its 200.
		Assert.InRange(angle, 1, 45);
		Assert.Equal(60, a.health);
		Assert.Equal(60, b.health);
		Game.Do("wait 1");
		Assert.True(Vector3.Distance(was, b.transform.position) >= 1);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.Equal(200, Game.Get<payloadHealth>("/Payload").payLoadHealth);
	}

	// The ammo left in the selected first slot.
	static int Ammo() { return ((int[])Game.Private(Game.Get<Inventory>("/First Person Controller/Inventory"), "ammoAmount"))[0]; }

	[Fact]
	public void HorseKnocksAnEnemyIntoTheNextAndBullSpeedsThePlayerUpForTenSeconds()
	{
		Holding(3.53f, -4.85f);
		// A horse is used up per shot; the nearer enemy takes nothing, and the one behind takes 5
		// when it is knocked into it.
		int horses = Ammo();
		Enemy a = Enemies.Spawn(false, 3.53f, 1.3f).GetComponent<Enemy>();
		Enemy b = Enemies.Spawn(false, 3.53f, 4.8f).GetComponent<Enemy>();
		Game.Do("click 0", "wait 0.8");
		Assert.Equal(horses - 1, Ammo());
		Assert.Equal(100, a.health);
		Assert.Equal(95, b.health);
		Assert.False(Game.Get<speedBuffEffect>("/First Person Controller").buff);

		// The same when the enemy behind spawned first, so its handler runs first.
		Holding(3.53f, -4.85f);
		// The spawn order is reversed, but the damage comes out the same.
		b = Enemies.Spawn(false, 3.53f, 4.8f).GetComponent<Enemy>();
		a = Enemies.Spawn(false, 3.53f, 1.3f).GetComponent<Enemy>();
		Game.Do("click 0", "wait 0.8");
		Assert.Equal(100, a.health);
		Assert.Equal(95, b.health);

		Holding(-3.53f, 4.85f);
		int bulls = Ammo();
		// The bull fires no bullet but uses one ammo; within 0.1 s the forward speed is 50, and
		// after 10 s it is back at 5.
		Game.Do("click 0");
		Assert.Empty(GameObject.FindGameObjectsWithTag("PlayerBullet"));
		Assert.Equal(bulls - 1, Ammo());
		CharacterMotor motor = Game.Get<CharacterMotor>("/First Person Controller");
		Game.Do("wait 0.1");
		Assert.Equal(50, motor.movement.maxForwardSpeed);
		Assert.True(Game.Shows("Speed Icon"));
		Game.Do("wait 10");
		Assert.Equal(5, motor.movement.maxForwardSpeed);
		Assert.False(Game.Shows("Speed Icon"));
	}

	[Fact]
	public void DogHomesOnTheEnemyUnderTheCrosshairAroundAnObstacle()
	{
		Holding(5.71f, 1.85f);
		// With nothing under the crosshair, the dog reports an invalid target and fires nothing.
		Game.Do("look \"/First Person Controller\" 0 1 12", "click 0", "wait 0.1");
		Assert.True(Game.Shows("Invalid Target"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("PlayerBullet"));

		Game.Do("look \"/First Person Controller\" 5.71 1 12");
		GameObject enemy = Enemies.Spawn(false, 5.71f, 12);
		Game.Do("click 0");
		Assert.NotNull(GameObject.Find("Dog(Clone)"));
		// The wall spans x 6.8 to 10.2, between the dog and the enemy, which is moved to x = 9.71
		// and frozen; the dog at x < 7 after 0.3 s is passing the wall's near edge.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(8.5f, 1, 7);
		wall.AddComponent<BoxCollider>().size = new Vector3(3.4f, 4, 1);
		enemy.transform.position = new Vector3(9.71f, 0, 12);
		enemy.GetComponentInChildren(typeof(RAIN.Core.AIRig)).GetComponent<RAIN.Core.AIRig>().enabled = false;
		Game.Do("wait 0.3");
		Assert.True(GameObject.Find("Dog(Clone)").transform.position.x < 7);
		Game.Do("wait 1.5");
		// The dog takes 30 from the enemy and is then removed.
		Assert.Equal(70, enemy.GetComponent<Enemy>().health);
		Assert.Null(GameObject.Find("Dog(Clone)"));
	}

	[Fact]
	public void RatFiresAnOddSpreadAndReloadsItsClip()
	{
		Holding(5.71f, -1.85f);
		Game.Do("click 0");
		GameObject[] rats = GameObject.FindGameObjectsWithTag("PlayerBullet");
		// One click fires three rats; the middle one is 45 degrees from each side one, which are
		// 90 degrees apart, and they travel at 20.
		Assert.Equal(3, rats.Length);
		Vector3 middle = rats[1].transform.forward;
		Assert.Equal(45, Vector3.Angle(rats[0].transform.forward, middle), 2);
		Assert.Equal(45, Vector3.Angle(rats[2].transform.forward, middle), 2);
		Assert.Equal(90, Vector3.Angle(rats[0].transform.forward, rats[2].transform.forward), 2);
		Game.Do("wait 0.1");
		Assert.Equal(20, rats[1].rigidbody.velocity.magnitude, 1);
		prefabRat rat = Game.Get<prefabRat>("/First Person Controller/Arm/rat");
		Assert.Equal(11, rat.ammo);
		// Firing with one round left refills the clip to 12, and the reserve then reads 48.
		rat.ammo = 1;
		Game.Do("click 0");
		Assert.Equal(12, rat.ammo);
		Assert.Equal(48, rat.maxAmmo);
	}
}
