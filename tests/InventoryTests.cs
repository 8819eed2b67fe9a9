// The inventory, its reload, and the animals that it picks up.
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	[Fact]
	public void ReloadEmptiesTheStonesTurnsTheSpinnerAndReturns18AfterTwoSeconds()
	{
		// Stage 1 starts with 18 stones shown; pressing r hides the count while the reload runs.
		Game.Play(1, "wait 0.1");
		Assert.True(Game.Shows("18"));
		Game.Do("key r", "wait 0.2");
		Reloading spinner = Game.Get<Reloading>("/First Person Controller/Inventory");
		Assert.True(spinner.isLoading());
		Assert.False(Game.Shows("18"));
		// The spinner's angle changes over 0.2 s, which shows that it turns while loading.
		float angle = Game.Drawn("Reload Spinner").Angle;
		Game.Do("wait 0.2");
		Assert.NotEqual(angle, Game.Drawn("Reload Spinner").Angle);
		// At 2.1 s after the key press the count is back at 18 and the spinner is gone, so the
		// reload ends after about two seconds.
		Game.Do("wait 1.7");
		Assert.True(Game.Shows("18"));
		Assert.False(spinner.isLoading());
		Assert.False(Game.Shows("Reload Spinner"));
	}
}

public class PickupTests
{
	/// <summary>
	/// The inventory's private slot names, read by reflection; an empty slot holds the text "null".
	/// </summary>
	static string[] Slots() { return (string[])Game.Private(Game.Get<Inventory>("/First Person Controller/Inventory"), "inventory"); }

	[Fact]
	public void PickUpTheNearestSelectItAndStackTheNextOne()
	{
		// Standing at z = 6, near the frog at z = 8, turns on the frog's Halo; back at the origin
		// it turns off again.
		Game.Play(1, "move \"/First Person Controller\" 0 1 6", "wait 0.1");
		Assert.True(Game.Get<Halo>("/frog").enabled);
		Game.Do("move \"/First Person Controller\" 0 1 0", "wait 0.1");
		Assert.False(Game.Get<Halo>("/frog").enabled);
		Game.Do("move \"/First Person Controller\" 0 1 6", "wait 0.1", "key e", "wait 0.1");
		// The frog goes into the first slot while the stones keep the last slot; "5" is the frog
		// ammo shown.
		Assert.Equal(new[] { "frog", "null", "null", "stone" }, Slots());
		Assert.True(Game.Shows("5"));
		Assert.Null(GameObject.Find("/frog"));
		Game.Do("key 1", "wait 0.1");
		// Key 1 selects the first slot, which activates that animal's launcher and deactivates the
		// stone's.
		Assert.True(Game.Launcher("frog").activeSelf);
		Assert.False(Game.Launcher("stone").activeSelf);
		// The expected x values are slot positions 75 apart, less 5: the downward scroll moves the
		// frame from the first slot to the second, and the 0.25 scroll then moves it to the
		// fourth.
		Assert.Equal(482 - 5, Game.Drawn("select").Rect.x);
		Game.Do("axis Mouse ScrollWheel -0.1", "wait 0.02", "axis Mouse ScrollWheel 0", "wait 0.02");
		Assert.Equal(557 - 5, Game.Drawn("select").Rect.x);
		Game.Do("axis Mouse ScrollWheel 0.25", "wait 0.02", "axis Mouse ScrollWheel 0", "wait 0.02");
		Assert.Equal(707 - 5, Game.Drawn("select").Rect.x);
		// After 10 s the frog has returned; a second pickup stacks into the same slot, and the
		// ammo shown goes from 5 to 10.
		Game.Do("wait 10", "key e", "wait 0.1");
		Assert.Equal(new[] { "frog", "null", "null", "stone" }, Slots());
		Assert.True(Game.Shows("10"));
	}

	[Fact]
	public void AFullInventoryLeavesTheAnimalWhereItIs()
	{
		Game.Play(1);
		// Frog, cow and dog fill the three free slots, and the stone holds the fourth, so the rat
		// cannot be picked up and stays in the scene.
		foreach (string at in new[] { "0 1 6", "3.5 1 4.85", "5.7 1 1.85", "5.7 1 -1.85" })
			Game.Do("move \"/First Person Controller\" " + at, "wait 0.1", "key e");
		Assert.Equal(new[] { "frog", "cow", "dog", "stone" }, Slots());
		Assert.NotNull(GameObject.Find("/rat"));
	}
}

public class AnimalTests
{
	[Fact]
	public void AnimalsStartAtTheirPointsAndAPickupReturnsAfterSpawnTime()
	{
		Game.Play(1, "wait 0.1");
		Assert.Equal(new Vector3(0, 0, 8), GameObject.Find("/frog").transform.position);
		// Ten animals are tagged as ammo at the start.
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("ammo").Length);
		// A picked-up frog is still absent 9.5 s later and back at its point (0, 0, 8) by 10.1 s.
		Game.Do("move \"/First Person Controller\" 0 1 6", "wait 0.1", "key e", "wait 9.5");
		Assert.Null(GameObject.Find("/frog"));
		Game.Do("wait 0.6");
		Assert.Equal(new Vector3(0, 0, 8), GameObject.Find("/frog").transform.position);
	}

	/// <summary>
	/// Sorted by descending z, so that the comparison with a fixed array does not depend on search
	/// order.
	/// </summary>
	static Vector3[] Frogs() { return GameObject.FindGameObjectsWithTag("ammo").Where(g => g.name == "frog").Select(g => g.transform.position).OrderBy(p => -p.z).ToArray(); }

	[Fact]
	public void SurvivalCountsPickupsUntilRespawnAnimals()
	{
		Game.Play(3);
		AnimalManager animals = Game.Get<AnimalManager>("/AnimalManager");
		// A second frog point: the frog picked up there is the one that comes back.
		animals.frogSP = new[] { animals.frogSP[0], new GameObject("frog SP 2").transform };
		animals.frogSP[1].position = new Vector3(0, 0, -20);
		Game.Do("move \"/First Person Controller\" 0 1 -18", "wait 0.1", "key e", "wait 11");
		// In survival the frog picked up at -18 does not return after 11 s; the pickup is only
		// counted until RespawnAnimals clears the count and puts it back at its point.
		Assert.Equal(1, animals.frogCount);
		Assert.Equal(new[] { new Vector3(0, 0, 8) }, Frogs());
		Game.Do("button /AnimalManager RespawnAnimals");
		Assert.Equal(0, animals.frogCount);
		Assert.Equal(new[] { new Vector3(0, 0, 8), new Vector3(0, 0, -20) }, Frogs());
	}
}
