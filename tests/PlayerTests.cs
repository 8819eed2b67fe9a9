// The player's health, its death, and the sheep's cotton guard.
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void DamageShowsThenImmortalBlocksThenDeathLosesTheStage()
	{
		// A 30 hit from 100 leaves 70; both the remaining health and the damage are shown.
		Game.Play(1, "wait 0.1", "button \"/First Person Controller\" ApplyDamage 30");
		playerHealth health = Game.Get<playerHealth>("/First Person Controller");
		Assert.Equal(70, health.en);
		Assert.True(Game.Shows("70"));
		Assert.True(Game.Shows("30"));
		// While immortal, a further hit of 30 changes nothing.
		health.immortal = true;
		Game.Do("button \"/First Person Controller\" ApplyDamage 30");
		Assert.Equal(70, health.en);
		health.immortal = false;
		// A second hit within the second shows beside the first.
		Game.Do("button \"/First Person Controller\" ApplyDamage 20");
		Assert.True(Game.Shows("30") && Game.Shows("20"));
		// 70 - 20 - 50 = 0: the player goes down and the Stage Failed panel appears between 2.4
		// and 2.6 s later.
		Game.Do("button \"/First Person Controller\" ApplyDamage 50");
		Assert.Equal(0, health.en);
		Assert.NotNull(GameObject.Find("Farmer Down(Clone)"));
		Game.Do("wait 2.4");
		Assert.Null(GameObject.Find("/Canvas/Stage Failed"));
		Game.Do("wait 0.2");
		Assert.NotNull(GameObject.Find("/Canvas/Stage Failed"));
	}

	[Fact]
	public void SheepCottonGuardMakesImmortalAndHealsForTenSeconds()
	{
		// The sheep is picked up at (-4.7, -4.5) and selected; health is set to 85 so that the
		// healing can be measured.
		Game.Play(1, "move \"/First Person Controller\" -4.7 1 -4.5", "wait 0.1", "key e", "key 1", "wait 0.1");
		Assert.True(Game.Launcher("sheep").activeSelf);
		playerHealth health = Game.Get<playerHealth>("/First Person Controller");
		health.en = 85;
		Game.Do("click 0", "wait 0.1");
		// Using the cotton makes the player immortal, adds the cotton child and shows the shield
		// icon.
		Assert.True(health.immortal);
		Assert.NotNull(GameObject.Find("/First Person Controller/cotton"));
		Assert.True(Game.Shows("Shield Icon"));
		// The 50 damage is ignored; health climbs from 85 to 94–97 by 5 s and stops at 100 by 10
		// s, when immortality and the cotton end.
		Game.Do("button \"/First Person Controller\" ApplyDamage 50", "wait 5");
		Assert.InRange(health.en, 94, 97);
		Game.Do("wait 5");
		Assert.Equal(100, health.en);
		Assert.False(health.immortal);
		Assert.Null(GameObject.Find("/First Person Controller/cotton"));
	}
}
