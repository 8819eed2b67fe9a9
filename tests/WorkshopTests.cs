// The toaster and the workshop's pieces.
using System.Linq;
using UnityEngine;
using Xunit;

public class ToasterTests
{
	[Fact]
	public void AClickPowersTheToasterThatEjectsTheToastAfterItsTime()
	{
		Game.Play(6, "wait 0.1");
		GameObject toast = GameObject.Find("/Toast");
		// The fresh colour is captured before power-on so that a later check can confirm that
		// toasting lowered the red channel.
		Color fresh = toast.renderer.material.color;
		Assert.Contains("Power: ON", Game.Output("mousedown /USArmyToaster", "wait 2"));
		// These are the heating-state checks two seconds after the click: the handle sits down
		// near 0.1 and the antenna rises above 0.5.
		Assert.Equal(0.1f, GameObject.Find("/USArmyToaster/handle").transform.localPosition.y, 2);
		Assert.True(GameObject.Find("/USArmyToaster/antenna").transform.localPosition.y > 0.5f);
		Color glow = GameObject.Find("/USArmyToaster/grill").renderer.material.GetColor("_Emission");
		Assert.Equal(0.4f, glow.g, 2);
		// Adding 3.2 seconds puts the clock 5.2 seconds after the click, by which time the log
		// must show power off and an eject, with the toast lifted above 1.3.
		string log = Game.Output("wait 3.2");
		Assert.Contains("Power: OFF", log);
		Assert.Contains("EJECT", log);
		Assert.True(toast.transform.position.y > 1.3f);
		Assert.True(toast.renderer.material.color.r < fresh.r);
		Game.Do("wait 1");
		Assert.Equal(0.4f, GameObject.Find("/USArmyToaster/handle").transform.localPosition.y, 2);
		// Clicking the ejected toast must return it to within 0.1 of (0, 1, 5).
		Game.Do("mousedown /Toast");
		Assert.True(Vector3.Distance(new Vector3(0, 1, 5), toast.transform.position) < 0.1f);
	}

	[Fact]
	public void TheTurntableFollowsItsTargetAndSpins()
	{
		Game.Play(6, "wait 0.1");
		Transform table = GameObject.Find("/Turntable").transform;
		// The yaw is read before the three-second wait so that the spin shows up as a changed
		// angle.
		float yaw = table.eulerAngles.y;
		Game.Do("wait 3");
		Assert.Equal(1.9f, table.position.y, 1);
		Assert.NotEqual(yaw, table.eulerAngles.y);
		Assert.Equal(-1, GameObject.Find("/Turntable/Cam").transform.localPosition.z, 1);
	}
}

public class WorkshopTests
{
	[Fact]
	public void PatrollersRecoverAndTargetsPopUpAndDie()
	{
		Game.Play(6, "wait 10.2");
		Transform patrol = GameObject.Find("/Patrol Enemy").transform;
		Assert.True(patrol.position.x <= -3.9f);
		Game.Do("wait 2");
		// Two seconds after sitting at x ≤ -3.9, the patroller must have moved back past -3.5.
		Assert.True(patrol.position.x > -3.5f);
		EnemyOs os = patrol.GetComponent<EnemyOs>();
		Game.Do("button \"/Patrol Enemy\" ApplyDamage 10");
		Assert.Equal(90, os.health);
		Assert.True(os.timeSinceShot > 0);
		// After 1.1 quiet seconds, timeSinceShot must be back at 0.
		Game.Do("wait 1.1");
		Assert.Equal(0, os.timeSinceShot);
		Assert.True(Game.Shows("health: 90"));

		Game.Do("button \"/Target Enemy\" ApplyDamage 10", "wait 0.1");
		GameObject target = GameObject.Find("/Target Enemy");
		Assert.True(target.transform.position.y > 0);
		Assert.Equal(90, target.GetComponent<EnemyHealth>().currentHealth);
		// This 90 brings total damage to 100, after which the target must no longer exist.
		Game.Do("button \"/Target Enemy\" ApplyDamage 90");
		Assert.Null(GameObject.Find("/Target Enemy"));
	}

	[Fact]
	public void SpawnerDispenserAndShieldDoTheirParts()
	{
		Game.Play(6, "wait 0.1");
		GameObject sample = GameObject.Find("Sample Enemy(Clone)");
		Assert.Same(GameObject.Find("/Player"), ((RAIN.Core.AIRig)sample.GetComponentInChildren(typeof(RAIN.Core.AIRig))).AI.WorkingMemory.GetItem("player"));
		Assert.Null(GameObject.Find("Pellet(Clone)"));
		Game.Do("move /Player 0 1 20", "wait 0.1");
		// Moving the player to z 20 must produce exactly five pellets.
		GameObject[] pellets = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Pellet(Clone)").ToArray();
		Assert.Equal(5, pellets.Length);
		Assert.True(pellets[0].collider.enabled);
		Assert.True(pellets[0].transform.position.z < 30);
		Game.Do("move /Player 0 1 -10", "wait 2.5");
		Assert.Null(GameObject.Find("Pellet(Clone)"));

		Game.Do("key b");
		GameObject bubble = GameObject.Find("Bubble(Clone)");
		Assert.Equal(new Vector3(0, -1, -10), bubble.transform.position);
		// Unity's overloaded == makes a destroyed object compare equal to null, so the bubble must
		// live through 6.8 seconds and be gone by 7.1.
		Game.Do("wait 6.8");
		Assert.True(bubble != null);
		Game.Do("wait 0.3");
		Assert.True(bubble == null);
	}
}
