// The payload, capture the flag, and the boss.
using System.Linq;
using UnityEngine;
using Xunit;

public class PayloadTests
{
	[Fact]
	public void PayloadTakesDamageUnlessImmortalAndExplodesAtZeroLosingTheStage()
	{
		Enemies.Quiet(1);
		payloadHealth payload = Game.Get<payloadHealth>("/Payload");
		// 200 - 30 = 170; the counter drops by one on every ApplyDamage call, even while immortal,
		// so it goes from 299 to 298.
		Game.Do("button /Payload ApplyDamage 30");
		Assert.Equal(170, payload.payLoadHealth);
		Assert.Equal(299, payload.counter);
		Assert.True(Game.Shows("170"));
		Assert.True(Game.Shows("Truck Icon"));
		payload.immortal = true;
		Game.Do("button /Payload ApplyDamage 30");
		Assert.Equal(170, payload.payLoadHealth);
		Assert.Equal(298, payload.counter);
		payload.immortal = false;
		// The last 170 brings health to zero: the payload is removed, an explosion and a dead
		// truck appear, and the stage fails within 2.6 s.
		Game.Do("button /Payload ApplyDamage 170");
		Assert.Null(GameObject.Find("/Payload"));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.NotNull(GameObject.Find("Dead Truck(Clone)"));
		Game.Do("wait 2.6");
		Assert.NotNull(GameObject.Find("/Canvas/Stage Failed"));
	}

	[Fact]
	public void ArrowsGuideToTheFarmhouseWhereThePayloadWins()
	{
		Enemies.Quiet(1);
		// Looking towards (10, 1, 0), the guide arrow still points within a degree of (0, 0, 100),
		// where the farmhouse stands.
		Game.Do("look \"/First Person Controller\" 10 1 0", "wait 0.1");
		GameObject arrow = GameObject.Find("/First Person Controller/Main Camera/Arrow");
		Assert.True(Vector3.Angle(arrow.transform.forward, new Vector3(0, 0, 100) - arrow.transform.position) < 1);
		// At z = 90 the arrow is removed.
		Game.Do("move \"/First Person Controller\" 0 1 90", "wait 0.1");
		Assert.Null(GameObject.Find("/First Person Controller/Main Camera/Arrow"));

		// With the payload at z = 94, both the payload and the player become immortal within 0.4 s
		// while the farmhouse still stands; by 0.6 s the farmhouse and the payload are gone, the
		// fire and the Stage Clear panel are shown, and the crosshair is hidden.
		Game.Do("move /Payload 0 1 94", "wait 0.4");
		Assert.True(Game.Get<payloadHealth>("/Payload").immortal);
		Assert.True(Game.Get<playerHealth>("/First Person Controller").immortal);
		Assert.NotNull(GameObject.Find("/co_Farmhouse"));
		Game.Do("wait 0.2");
		Assert.Null(GameObject.Find("/co_Farmhouse"));
		Assert.Null(GameObject.Find("/Payload"));
		Assert.NotNull(GameObject.Find("/Farm Fire"));
		Assert.NotNull(GameObject.Find("/Canvas/Stage Clear"));
		Assert.False(Game.Shows("Crosshair"));
	}
}

public class FlagTests
{
	[Fact]
	public void TheDetonatorSpawnsItsGuardsAndWinsAtTheBase()
	{
		Game.Play(2, "wait 0.1");
		// The enemy count is taken before the pickup so that the two guards it spawns can be
		// counted.
		int before = GameObject.FindGameObjectsWithTag("Enemy").Length;
		// Walking to z = 38 takes the detonator: it leaves the scene, a held copy and a Signal
		// appear under the Inventory, and the arrow turns towards ctfBase.
		Game.Do("move \"/First Person Controller\" 0 1 38", "wait 0.1");
		Assert.NotNull(GameObject.Find("/First Person Controller/Inventory/Detonator Held"));
		Assert.NotNull(GameObject.Find("/First Person Controller/Inventory/Signal"));
		Assert.Null(GameObject.Find("/Detonator"));
		Assert.Equal(before + 2, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Assert.True(Game.Shows("Toaster Icon"));
		GameObject arrow = GameObject.Find("/First Person Controller/Main Camera/Arrow");
		Assert.Equal("ctfBase", arrow.GetComponent<arrowPoint>().destination.name);
		// A right click switches to the third-person camera, and the arrow moves under that
		// camera.
		Game.Do("click 1", "wait 0.1");
		Assert.True(GameObject.Find("/First Person Controller/Third Person Camera").camera.enabled);
		Assert.False(GameObject.Find("/First Person Controller/Main Camera").camera.enabled);
		Assert.NotNull(GameObject.Find("/First Person Controller/Third Person Camera/Arrow"));
		// Reaching z = -30 wins the stage, makes the player immortal and removes the Signal.
		Game.Do("move \"/First Person Controller\" 0 1 -30", "wait 0.1");
		Assert.NotNull(GameObject.Find("/Canvas/Stage Clear"));
		Assert.True(Game.Get<playerHealth>("/First Person Controller").immortal);
		Assert.Null(GameObject.Find("/First Person Controller/Inventory/Signal"));
	}
}

public class BossTests
{
	static BossAI Boss() { return Game.Get<BossAI>("/Bossman"); }
	/// <summary>
	/// Reads a private field of the stage's boss by reflection.
	/// </summary>
	static object Field(string name) { return Game.Private(Boss(), name); }
	static void Set(string name, object value)
	{
		// Writes a private field of the boss, for setting the state that seeing the player would
		// set.
		typeof(BossAI).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Boss(), value);
	}

	// The attack that the boss picks with the player this far ahead, after the given one.
	static string Choose(float health, string last, float distance)
	{
		// Each call loads stage 3 again and deals 3000 minus the health asked for: Choose(900,
		// ...) deals 2100, which leaves the boss at 900.
		Game.Play(3, "wait 0.02");
		Boss().dealDamage((int)(3000 - health));
		// What seeing the player sets: the fight is on and the stage's enemies go.
		Set("isDetecting", false);
		Set("isDecidingAttack", true);
		Boss().playerEscaped.escaped = true;
		// The last attack is set so that the choice after a ram can be checked: at 13 units, a
		// previous ram makes the missiles win.
		Set("lastAttack", last);
		// The player is placed at z = 80 - distance, for example 77 for a distance of 3.
		Game.Do("move \"/First Person Controller\" 0 1 " + (80 - distance), "wait 0.02");
		// Single throws unless exactly one of the four attack flags is set, so this also checks
		// that the boss commits to one attack.
		return new[] { "isMelee", "isRamming", "isMissile", "isLasering" }.Single(f => (bool)Field(f));
	}

	[Fact]
	public void EachAttackIsChosenByItsDesirabilityAndTheLaserOnlyWhenEnraged()
	{
		// At full health 3 units gives melee and 10 or 30 gives ramming; at 900 health, 30 gives
		// the laser, while 3 still gives melee.
		Assert.Equal("isMelee", Choose(3000, "", 3));
		Assert.Equal("isRamming", Choose(3000, "", 10));
		Assert.Equal("isMissile", Choose(3000, "ram", 13));
		Assert.Equal("isRamming", Choose(3000, "", 30));
		Assert.Equal("isLasering", Choose(900, "", 30));
		Assert.Equal("isMelee", Choose(900, "", 3));
	}

	[Fact]
	public void MissilesMeleeAndLaserEachRunTheirCourse()
	{
		Choose(3000, "ram", 13);
		playerHealth player = Game.Get<playerHealth>("/First Person Controller");
		// The missile attack launches three missiles; within 4 s the player has lost 30, the
		// missiles are gone, and the flag clears one second later.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Missile(Clone)"));
		Game.Do("wait 4");
		Assert.Equal(70, player.en);
		// The last hit's arrow points ahead, where the missile came from.
		Assert.InRange(Game.Drawn("Impact Arrow").Angle, -135, 45);
		Assert.Null(GameObject.Find("Missile(Clone)"));
		Game.Do("wait 1");
		Assert.False((bool)Field("isMissile"));

		// Melee at 3 units takes 10 within 0.5 s; by 4.5 s the attack has ended and the boss is in
		// its delay.
		Choose(3000, "", 3);
		player = Game.Get<playerHealth>("/First Person Controller");
		Game.Do("wait 0.5");
		Assert.Equal(90, player.en);
		Game.Do("wait 4");
		Assert.False((bool)Field("isMelee"));
		Assert.True((bool)Field("isDelay"));

		// Enraged at 30 units the laser charges; the player at z = 64 takes no damage for 5.9 s,
		// and the Output check shows that a first beam with nothing to hit prints no exception.
		Choose(900, "", 30);
		player = Game.Get<playerHealth>("/First Person Controller");
		laserCharging laser = Game.Get<laserCharging>("/Bossman/laser");
		Assert.True(laser.enabled);
		Assert.NotNull(GameObject.Find("Laser Charge(Clone)"));
		Game.Do("move \"/First Person Controller\" 0 1 64", "wait 5.9");
		Assert.Equal(100, player.en);
		// Off to the side and above, the first beam hits nothing, and that is no fault.
		Assert.DoesNotContain("Exception", Game.Output("move \"/First Person Controller\" 60 30 80", "wait 0.2"));
		Game.Do("move \"/First Person Controller\" 0 1 64");
		// Back in line, a beam appears within 0.5 s and hits the player; 5 s later the laser is
		// off and the attack has ended.
		Game.Do("wait 0.5");
		Assert.NotNull(GameObject.Find("Laser Beam(Clone)"));
		Assert.True(player.en < 100);
		Game.Do("wait 5");
		Assert.False(laser.enabled);
		Assert.False((bool)Field("isLasering"));
	}

	[Fact]
	public void SeeingThePlayerStartsTheFightWhichEndsInTheBossesDeathAndAWin()
	{
		// The frog is picked up first so that its return can be checked later; at z = 50 the fight
		// has not started, with no stone block and the canvas music silent.
		Game.Play(3, "move \"/First Person Controller\" 0 1 6", "wait 0.1", "key e", "move \"/First Person Controller\" 0 1 50", "wait 0.1");
		Assert.Null(GameObject.Find("Stone Block(Clone)"));
		Assert.False(GameObject.Find("/Canvas").audio.isPlaying);
		// At z = 70 the fight starts with a ram.
		Game.Do("move \"/First Person Controller\" 0 1 70", "wait 0.1");
		Assert.NotNull(GameObject.Find("Stone Block(Clone)"));
		Assert.True((bool)Field("isRamming"));
		Game.Do("wait 4");
		// Within 4 s the stage music is muted, the fight music plays, and the player has lost 20.
		Assert.Equal(0, GameObject.Find("/OST").audio.volume);
		Assert.True(GameObject.Find("/Canvas").audio.isPlaying);
		Assert.Equal(80, Game.Get<playerHealth>("/First Person Controller").en);
		// The full bar is 1024 × 0.95 wide and scales with health over 3000, as the later check
		// with 999 left shows.
		Assert.Equal(1024 * 0.95f, Game.Drawn("Boss Health").Rect.width, 1);

		// 1000 damage leaves 2000, which brings the animals back.
		Game.Do("button /Bossman/Hitbox ApplyDamage 1000", "wait 0.1");
		Assert.NotNull(GameObject.Find("/frog"));
		// The animals return once at 2000, and again when a hit passes 1000.
		Game.Do("move \"/First Person Controller\" 0 1 6", "wait 0.1", "key e", "wait 0.1");
		Assert.Null(GameObject.Find("/frog"));
		// 1001 more leaves 999, passing 1000: the animals return again, and rage tints the model,
		// adds smoke and raises the missile and melee maximums to 6 and 4.
		Game.Do("button /Bossman/Hitbox ApplyDamage 1001", "wait 2");
		Assert.NotNull(GameObject.Find("/frog"));
		Assert.True(Boss().bossModel.renderer.material.color.b < 1);
		Assert.NotNull(GameObject.Find("Rage Smoke(Clone)"));
		Assert.Equal(6, Field("maxMissiles"));
		Assert.Equal(4, Field("maxMelee"));
		Assert.Equal(1024 * 0.95f * 999 / 3000, Game.Drawn("Boss Health").Rect.width, 1);

		// The last 999 kills the boss and makes the player immortal; Stage Clear appears between
		// 2.9 and 3.2 s later while the canvas music fades.
		Game.Do("button /Bossman/Hitbox ApplyDamage 999", "wait 0.1");
		Assert.Null(GameObject.Find("/Bossman"));
		Assert.NotNull(GameObject.Find("Boss Death(Clone)"));
		Assert.True(Game.Get<playerHealth>("/First Person Controller").immortal);
		Game.Do("wait 2.8");
		Assert.Null(GameObject.Find("/Canvas/Stage Clear"));
		Assert.True(GameObject.Find("/Canvas").audio.volume < 1);
		Game.Do("wait 0.3");
		Assert.NotNull(GameObject.Find("/Canvas/Stage Clear"));
	}
}
