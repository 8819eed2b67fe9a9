// Enemies, their AI, and the manager's four spawn modes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Counts objects tagged Enemy that also carry an Enemy component, dying ones included, so it
	/// reaches zero only once the bodies have been removed from the scene.
	/// </summary>
	static int Count() { return GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.GetComponent<Enemy>() != null); }

	[Fact]
	public void EnemyDiesAtZeroLeavesBeyondSixtyAndGoesWhenTheBossFightBegins()
	{
		// Stage 1 with the manager's spawning switched off, so the only enemies present are the
		// two placed here.
		Enemies.Quiet(1);
		EnemyManager manager = Game.Get<EnemyManager>("/EnemyManager");
		GameObject dying = Enemies.Spawn(false, 5, 20);
		GameObject far = Enemies.Spawn(false, -5, 20);
		// Output captures the console so that the dying message can be checked; the damage of 100
		// is enough to kill at once, and the enemy's collider is turned off as it dies.
		string log = Game.Output("wait 0.1", "button \"/Melee Enemy(Clone)\" ApplyDamage 100");
		Assert.True(dying.GetComponent<Animator>().GetBool("Die"));
		Assert.False(dying.collider.enabled);
		Assert.Contains("this is dying now", log);
		// The manager's count drops by one for each enemy that dies or leaves: it reads -1 here
		// and -2 after the far one goes.
		Assert.Equal(-1, manager.currentEnemyCount);
		// At z = 70 the far enemy is past the distance of sixty that the test name gives, so it is
		// destroyed within 0.1 s.
		far.transform.position = new Vector3(-5, 0, 70);
		Game.Do("wait 0.1");
		Assert.True(far == null);
		Assert.Equal(-2, manager.currentEnemyCount);
		// After 3.6 s the dead body is still present, and by 4.1 s it is gone, so its removal
		// falls between the two.
		Game.Do("wait 3.5");
		Assert.True(dying != null);
		Game.Do("wait 0.5");
		Assert.Equal(0, Count());

		// Stage 3 is loaded with its own spawns, and the player walks to z = 70; escaped turning
		// true there goes with every Enemy object being removed.
		Game.Play(3, "wait 0.1");
		Game.Do("move \"/First Person Controller\" 0 1 70", "wait 0.1");
		Assert.True(Game.Get<SurvivalPlayerCheck>("/EnemyManager").escaped);
		Assert.Equal(0, Count());
	}

	[Fact]
	public void ShootersFireAtTheirTargetAndMeleeEnemiesSwingTheAxe()
	{
		Enemies.Quiet(1);
		playerHealth player = Game.Get<playerHealth>("/First Person Controller");
		// A shooter placed eight units from the player's start along -z; its stone appears within
		// 0.1 s and one hit takes 5 of the player's 100 within the first second.
		Enemies.Spawn(true, 0, -8);
		Game.Do("wait 0.1");
		Assert.NotNull(GameObject.Find("Enemy Stone(Clone)"));
		Game.Do("wait 1");
		Assert.Equal(95, player.en);
		Assert.True(Game.Shows("Impact Arrow"));

		// The stage is loaded again to restore the player's health, so the playerHealth reference
		// must be fetched anew.
		Enemies.Quiet(1);
		player = Game.Get<playerHealth>("/First Person Controller");
		GameObject melee = Enemies.Spawn(false, 0, -2.5f);
		// By 0.3 s the melee swing has started but the player is still at 100; the 5 damage lands
		// between 0.3 and 0.6 s.
		Game.Do("wait 0.3");
		Assert.True(melee.GetComponent<Animator>().GetBool("Melee"));
		Assert.Equal(100, player.en);
		Game.Do("wait 0.3");
		Assert.Equal(95, player.en);
	}

	[Fact]
	public void CheckCloseEnoughMarksThePayloadTwoUnitsAhead()
	{
		Enemies.Quiet(1);
		GameObject enemy = Enemies.Spawn(false, 0, 9.5f);
		GameObject payload = GameObject.Find("/Payload");
		Game.Do("wait 0.02");
		// After one 0.02 s step the enemy's memory holds the payload as near; within a further 0.1
		// s it has been swapped for an object named "empty".
		Assert.Same(payload, Enemies.Memory(enemy).GetItem("varNearPayload"));
		Game.Do("wait 0.1");
		Assert.Equal("empty", ((GameObject)Enemies.Memory(enemy).GetItem("varNearPayload")).name);
		Game.Do("wait 0.5");
		// The payload starts at 200, so 195 means one hit of 5 within the first 0.6 s.
		Assert.Equal(195, payload.GetComponent<payloadHealth>().payLoadHealth);
	}

	[Fact]
	public void DogTrackingMovesTheWorkshopEnemyToItsTarget()
	{
		// Stage 6 prints the vector (0.0, 1.0, -10.0) in its first 0.1 s; the sample enemy starts
		// within half a unit of (8.22, -5.2, 73.7), and after 2 s its z has fallen below 73.
		Game.Play(6);
		string log = Game.Output("wait 0.1");
		GameObject sample = GameObject.Find("Sample Enemy(Clone)");
		Assert.True(Vector3.Distance(new Vector3(8.22f, -5.2f, 73.7f), sample.transform.position) < 0.5f);
		Assert.Contains("(0.0, 1.0, -10.0)", log);
		Game.Do("wait 2");
		Assert.True(sample.transform.position.z < 73);
	}
}

public class SpawnModeTests
{
	/// <summary>
	/// Unlike Count in EnemyTests, this leaves out enemies whose health has reached zero but whose
	/// bodies are still in the scene.
	/// </summary>
	static int Alive() { return GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.GetComponent<Enemy>() != null && e.GetComponent<Enemy>().health > 0); }

	static void KillAll()
	{
		// Each enemy gets 100 damage, and the short wait lets the deaths register before the
		// caller counts.
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
			e.SendMessage("ApplyDamage", 100);
		Game.Do("wait 0.1");
	}

	/// <summary>
	/// Reads the manager's private normalSP list by reflection, the points it currently spawns
	/// from.
	/// </summary>
	static List<GameObject> Points() { return (List<GameObject>)Game.Private(Game.Get<EnemyManager>("/EnemyManager"), "normalSP"); }

	[Fact]
	public void NormalRegistersPointsInTheBandAndSpawnsUpToTheCap()
	{
		Game.Play(1, "wait 0.02");
		// Four points are registered after a single 0.02 s step.
		Assert.Equal(4, Points().Count);
		Game.Do("wait 1");
		// One enemy at 1 s, two at 6 s and six at 31 s: enemies come one at a time up to a cap of
		// six.
		Assert.Equal(1, Alive());
		Game.Do("wait 5");
		Assert.Equal(2, Alive());
		Game.Do("wait 25");
		Assert.Equal(6, Alive());
		Game.Do("move \"/First Person Controller\" 0 1 -100", "wait 0.1");
		// With the player at z = -100, only "Spawn 3" stays in the band of distances from the
		// player.
		Assert.Equal(new[] { "Spawn 3" }, Points().Select(p => p.name));
	}

	[Fact]
	public void WavesShowTheirNumberSpawnNTimesFiveAndEndAfterTheLast()
	{
		// The mode is set and Levels.Start is called directly, because Game.Play would reset
		// SpawnMode to null.
		Levels.SpawnMode = SpawnType.Wave;
		Levels.Start(1);
		EnemyManager manager = Game.Get<EnemyManager>("/EnemyManager");
		// A short spawn time and two waves keep the test brief, and the immortal player keeps the
		// stage from failing during the long waits.
		manager.spawnTime = 0.1f;
		manager.totalWaves = 2;
		Game.Get<playerHealth>("/First Person Controller").immortal = true;
		Game.Do("wait 0.1");
		// The banner "WAVE n" replaces the crosshair for under 4 s; wave n brings n × 5 enemies,
		// so 5 come in the first wave and 10 in the second.
		Assert.True(Game.Shows("WAVE 1"));
		Assert.False(Game.Shows("Crosshair"));
		Game.Do("wait 4");
		Assert.False(Game.Shows("WAVE 1"));
		Assert.True(Game.Shows("Crosshair"));
		Assert.Equal(5, Alive());
		KillAll();
		Game.Do("wait 5");
		Assert.True(Game.Shows("WAVE 2"));
		Game.Do("wait 5");
		Assert.Equal(10, Alive());
		KillAll();
		Game.Do("wait 5.5");
		// Once the last wave is dead, spawning stops and no third banner appears.
		Assert.False(manager.spawn);
		Assert.False(Game.Shows("WAVE 3"));
		Assert.Equal(0, Alive());
	}

	[Fact]
	public void CaptureTheFlagFillsEachPointAndReplacesADeathAfterTwentySeconds()
	{
		Game.Play(2, "wait 0.1");
		// Each of the three capture points holds one enemy.
		Assert.Equal(3, Alive());
		GameObject.FindGameObjectsWithTag("Enemy")[0].SendMessage("ApplyDamage", 100);
		// A killed enemy is replaced 20 s later: two are alive at 19.9 s and three at 20.3 s.
		Game.Do("wait 19.8");
		Assert.Equal(2, Alive());
		Game.Do("wait 0.4");
		Assert.Equal(3, Alive());
	}

	[Fact]
	public void SurvivalSpawnsOnceAtEachPoint()
	{
		Game.Play(3, "wait 0.02");
		// One enemy stands at each of the four points, shown as x and z rounded to whole numbers,
		// and five seconds later there are still exactly four.
		Assert.Equal(new[] { "50 0", "-50 0", "0 -50", "36 36" }, GameObject.FindGameObjectsWithTag("Enemy")
			.Where(e => e.GetComponent<Enemy>() != null).Select(e => string.Format("{0:F0} {1:F0}", e.transform.position.x, e.transform.position.z)));
		Game.Do("wait 5");
		Assert.Equal(4, Alive());
	}
}
