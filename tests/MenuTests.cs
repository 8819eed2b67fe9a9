// The canvas buttons, the intro panels, the pause.
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void CanvasButtonsLoadReloadWrapAndQuit()
	{
		Game.Play(0, "wait 0.1");
		// The menu scene has no intro panels.
		Assert.Null(GameObject.Find("/Canvas/Intro"));
		// LoadScene 2 loads level 2 and shows only that stage's intro panel.
		Game.Do("button /Canvas LoadScene 2", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("/Canvas/Intro/Stage 2"));
		Assert.Null(GameObject.Find("/Canvas/Intro/Stage 1"));
		// NextScene goes from 2 to 3, ReloadScene keeps level 3 but puts the moved player back at
		// (0, 1, 0), and NextScene from 3 wraps to level 0.
		Game.Do("button /Canvas NextScene", "wait 0.1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("/Bossman"));
		Game.Do("move /First Person Controller 5 1 5", "button /Canvas ReloadScene", "wait 0.1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("/First Person Controller").transform.position);
		Game.Do("button /Canvas NextScene", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("/First Person Controller"));
		Game.Do("button /Canvas QuitGame");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void EscapePausesTimeAndWeaponsUntilPressedAgain()
	{
		// Escape shows the pause menu, sets the time scale to 0 and shows the cursor.
		Game.Play(1, "wait 0.1", "key escape");
		Assert.NotNull(GameObject.Find("/Canvas/Pause Menu"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor);
		float before = Time.time;
		// While paused, a click fires no bullet and a one-second wait leaves Time.time unchanged;
		// after escape is pressed again, a click fires one bullet.
		Game.Do("click 0", "wait 1");
		Assert.Equal(before, Time.time);
		Assert.Empty(GameObject.FindGameObjectsWithTag("PlayerBullet"));
		Game.Do("key escape");
		Assert.Null(GameObject.Find("/Canvas/Pause Menu"));
		Assert.Equal(1, Time.timeScale);
		Game.Do("click 0");
		Assert.Single(GameObject.FindGameObjectsWithTag("PlayerBullet"));
	}

	[Fact]
	public void NoPauseOnceTheStageIsOver()
	{
		Game.Play(1, "wait 0.1");
		// Loading level 5 additively brings up the stage-clear panel, after which escape leaves
		// the time scale at 1.
		Application.LoadLevelAdditive(5);
		Game.Do("wait 0.1", "key escape");
		Assert.NotNull(GameObject.Find("/Canvas/Stage Clear"));
		Assert.Equal(1, Time.timeScale);
	}
}
