// The fuzzy rules that DecideTarget and BossAI rest on.
using UnityEngine;
using Xunit;

public class FuzzyTests
{
	[Fact]
	public void MembershipShapes()
	{
		Membership m = new Membership();
		// revGrade falls from 1 at the first bound to 0 at the second, so 7.5, halfway between 5
		// and 10, gives 0.5; triangularMem peaks at its middle point, and grade rises the opposite
		// way and stays at 1 beyond its upper bound, as 12 shows.
		Assert.Equal(1, m.revGrade(5, 10, 5));
		Assert.Equal(0.5f, m.revGrade(5, 10, 7.5f));
		Assert.Equal(0, m.revGrade(5, 10, 10));
		Assert.Equal(0, m.triangularMem(0, 10, 20, 0));
		Assert.Equal(0.5f, m.triangularMem(0, 10, 20, 5));
		Assert.Equal(1, m.triangularMem(0, 10, 20, 10));
		Assert.Equal(0.5f, m.triangularMem(0, 10, 20, 15));
		Assert.Equal(0, m.triangularMem(0, 10, 20, 20));
		Assert.Equal(0, m.grade(5, 10, 5));
		Assert.Equal(0.5f, m.grade(5, 10, 7.5f));
		Assert.Equal(1, m.grade(5, 10, 12));
		// The player's threat runs the other way: high own health is not threatening.
		PlayerThreatMembership threat = new PlayerThreatMembership(25, 50, 75);
		Assert.Equal(1, threat.notThreatening(100));
		Assert.Equal(1, threat.veryThreatening(10));
	}

	[Fact]
	public void DecideTargetShootsThePlayerUntilThePayloadNearsTheEndDying()
	{
		Enemies.Quiet(1);
		// A shooter three units away targets the player (varTarget 1) until the payload, down to
		// 40 health, is moved to z = 80, after which it targets the payload (varTarget 2).
		GameObject enemy = Enemies.Spawn(true, 0, 3);
		Game.Do("wait 0.1");
		Assert.Equal("First Person Controller", ((GameObject)Enemies.Memory(enemy).GetItem("shootingTarget")).name);
		Assert.Equal(1, Enemies.Memory(enemy).GetItem("varTarget"));

		Game.Get<payloadHealth>("/Payload").payLoadHealth = 40;
		Game.Do("move /Payload 0 1 80", "wait 0.1");
		Assert.Equal("Payload", ((GameObject)Enemies.Memory(enemy).GetItem("shootingTarget")).name);
		Assert.Equal(2, Enemies.Memory(enemy).GetItem("varTarget"));
	}

	[Fact]
	public void BossDesirabilityIsTheWeightedCentre()
	{
		BossAI boss = new BossAI();
		// The asserts put the three centres at 12.5, 50 and 87.5: weights (0, 1, 0.5) give (50 +
		// 0.5 × 87.5) / 1.5 = 62.5, and a weight of 2 alone still gives 87.5, because the sum is
		// divided by the total weight.
		Assert.Equal(62.5f, boss.calculateDesirability(0, 1, 0.5f));
		Assert.Equal(12.5f, boss.calculateDesirability(1, 0, 0));
		Assert.Equal(87.5f, boss.calculateDesirability(0, 0, 2));
	}
}
