// The inventory, its reload, and the animals that it picks up.
using UnityEngine;
using Xunit;

public class InventoryTests
{
	[Fact]
	public void ReloadEmptiesTheStonesTurnsTheSpinnerAndReturns18AfterTwoSeconds()
	{
		Game.Play(1, "wait 0.1");
		Assert.True(Game.Shows("18"));
		Game.Do("key r", "wait 0.2");
		Reloading spinner = Game.Get<Reloading>("/First Person Controller/Inventory");
		Assert.True(spinner.isLoading());
		Assert.False(Game.Shows("18"));
		float angle = Game.Drawn("Reload Spinner").Angle;
		Game.Do("wait 0.2");
		Assert.NotEqual(angle, Game.Drawn("Reload Spinner").Angle);
		Game.Do("wait 1.7");
		Assert.True(Game.Shows("18"));
		Assert.False(spinner.isLoading());
		Assert.False(Game.Shows("Reload Spinner"));
	}
}
