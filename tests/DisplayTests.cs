// What the displays draw, the cameras, and how the player and the world move.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Play scripts drive the game through Game.Do commands such as wait, click, axis, move, button and
/// hold, and then check what the GUI drew, which cameras are on, animator values and the character
/// motor's velocity and gravity.
/// </summary>
public class DisplayTests
{
	[Fact]
	public void DamageNumbersRiseAndFadeAndImpactsPointWhereTheyCameFrom()
	{
		Enemies.Quiet(1);
		Enemies.Spawn(false, 0, 6);
		// The -20 is read 0.4 s after the click and again 0.5 s later, so a smaller y and a
		// smaller alpha show it rising and fading.
		Game.Do("wait 0.1", "click 0", "wait 0.4");
		GUIDraw first = Game.Drawn("-20");
		Game.Do("wait 0.5");
		GUIDraw later = Game.Drawn("-20");
		Assert.True(later.Rect.y < first.Rect.y);
		Assert.True(later.Alpha < first.Alpha);
		// By now the number is 1.9 s old, so it is gone.
		Game.Do("wait 1");
		Assert.False(Game.Shows("-20"));
		// Two hits close together show two numbers, each for 1.5 s.
		Game.Do("click 0", "wait 0.1", "click 0", "wait 1.2");
		// Here the two numbers are 1.3 s and 1.2 s old, and after 0.5 s more both are past their
		// time.
		Assert.Equal(2, GUI.Drawn.Count(d => d.Text == "-20"));
		Game.Do("wait 0.5");
		Assert.False(Game.Shows("-20"));
		// A 64-pixel square at (480, 352) is centred on a 1024 by 768 screen.
		Assert.Equal(new Rect(480, 352, 64, 64), Game.Drawn("Crosshair").Rect);

		Enemies.Quiet(1);
		Enemies.Spawn(true, -8, 0);
		Enemies.Spawn(true, 8, 0);
		Game.Do("wait 2.2");
		Assert.Equal(2, GUI.Drawn.Count(d => d.Text == "Impact Arrow"));
		// Of the two arrows, at least one must point between -140 and -120 degrees.
		Assert.Contains(GUI.Drawn, d => d.Text == "Impact Arrow" && d.Angle > -140 && d.Angle < -120);

		GameObject.Find("/First Person Controller").BroadcastMessage("cottonGuard");
		GameObject.Find("/First Person Controller").BroadcastMessage("hax");
		Game.Do("wait 0.1");
		// The icons sit 370 and 450 pixels left of x 512.
		Assert.Equal(512 - 370, Game.Drawn("Shield Icon").Rect.x);
		Assert.Equal(512 - 450, Game.Drawn("Speed Icon").Rect.x);
	}
}

public class CameraTests
{
	/// <summary>
	/// The leading slash makes Find start only from a root object of that name.
	/// </summary>
	static Camera Cam(string name) { return GameObject.Find("/First Person Controller/" + name).camera; }

	[Fact]
	public void RightClickSwitchesTheCameraForEveryOneOfItsUsers()
	{
		Game.Play(1, "wait 0.1");
		Assert.True(Cam("Main Camera").enabled);
		Assert.False(Cam("Third Person Camera").enabled);
		Assert.Same(Cam("Main Camera"), Game.Get<DDisplay>("/First Person Controller/Display").chooseCamera());
		Game.Do("click 1");
		Camera tps = Cam("Third Person Camera");
		Assert.True(tps.enabled);
		Assert.False(Cam("Main Camera").enabled);
		Assert.Same(tps, Game.Get<DDisplay>("/First Person Controller/Display").chooseCamera());
		Assert.Same(tps, Game.Get<ImpactDisplay>("/First Person Controller/Display").chooseCamera());
		Assert.Same(tps, Game.Get<Inventory>("/First Person Controller/Inventory").chooseCamera());
		Assert.True((bool)Game.Private(Game.Get<raycastShooting>("/First Person Controller/Arm"), "tpsON"));
		// The Arrow object moves from under the main camera to under the third person camera.
		Assert.NotNull(GameObject.Find("/First Person Controller/Third Person Camera/Arrow"));
		Assert.Null(GameObject.Find("/First Person Controller/Main Camera/Arrow"));
		Game.Do("click 1");
		Assert.True(Cam("Main Camera").enabled);
		Assert.Same(Cam("Main Camera"), Game.Get<Inventory>("/First Person Controller/Inventory").chooseCamera());
	}

	[Fact]
	public void TheMouseTurnsThePlayerAndRaisesTheArm()
	{
		Game.Play(1, "wait 0.1", "axis Mouse X 1", "wait 0.02", "axis Mouse X 0");
		Assert.Equal(15, GameObject.Find("/First Person Controller").transform.eulerAngles.y, 1);
		Game.Do("axis Mouse Y 1", "wait 0.02");
		Transform arm = GameObject.Find("/First Person Controller/Arm").transform;
		// 340 is -20 degrees wrapped into the range 0 to 360.
		Assert.Equal(340, arm.localEulerAngles.x, 1);
		Game.Do("wait 0.2");
		// Mouse Y is still 1 here, and rotationY must settle at 90.
		Assert.Equal(90, Game.Get<rotateArm>("/First Person Controller/Arm").rotationY);
	}

	[Fact]
	public void TheThirdPersonCameraPullsInAtAWallAndFadesThePlayer()
	{
		Game.Play(1, "wait 0.1", "click 1");
		GameObject wall = new GameObject("Wall");
		// The wall spans z -4.6 to -3.6 and y 1 to 5, just ahead of z -5, where the camera sits
		// once the wall has been moved away.
		wall.transform.position = new Vector3(0, 3, -4.1f);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		Game.Do("wait 0.1");
		Assert.True(Cam("Third Person Camera").transform.position.z > -4.7f);
		Assert.Equal(0.1f, GameObject.Find("/First Person Controller/Farmer").renderer.material.color.a);
		wall.transform.position = new Vector3(50, 0, 50);
		Game.Do("wait 0.1");
		Assert.Equal(-5, Cam("Third Person Camera").transform.position.z, 3);
		Assert.Equal(1, GameObject.Find("/First Person Controller/Farmer").renderer.material.color.a);
	}

	[Fact]
	public void AnimatorsFeedForwardFromMovement()
	{
		Game.Play(3, "wait 0.2");
		Animator frog = Game.Get<Animator>("/frog");
		Assert.Equal(0.1f, frog.GetFloat("Forward"), 3);
		Game.Do("move /frog 1 0 8", "wait 0.02");
		Assert.Equal(0.3f, frog.GetFloat("Forward"), 3);
		Animator boss = Game.Get<Animator>("/Bossman");
		Assert.Equal(0, boss.GetFloat("Forward"));
		Game.Do("move /Bossman 1 0 80", "wait 0.02");
		Assert.Equal(0.2f, boss.GetFloat("Forward"), 3);
	}
}

public class MovementTests
{
	[Fact]
	public void TheMotorIsCappedPushedBackByFireStoppedByTheFenceAndClimbsTheLadder()
	{
		Enemies.Quiet(1);
		CharacterMotor motor = Game.Get<CharacterMotor>("/First Person Controller");
		Game.Do("wait 0.1");
		motor.SetVelocity(new Vector3(60, 30, 0));
		Game.Do("wait 0.02");
		// Both parts are cut in one step: x from 60 to 55 and y from 30 to 10.
		Assert.Equal(new Vector3(55, 10, 0), motor.movement.velocity);
		motor.SetVelocity(Vector3.zero);

		Game.Do("move \"/First Person Controller\" 12 1 -17", "axis Vertical 1", "wait 0.5");
		Assert.Equal(5, motor.movement.velocity.z, 3);
		// Steps until the player passes z -14 or 50 steps of 0.02 s run out; after one more step,
		// the fence must have cut the forward speed below 1.
		for (int i = 0; i < 50 && motor.transform.position.z < -14; i++)
			Game.Do("wait 0.02");
		Game.Do("wait 0.02");
		Assert.True(motor.movement.velocity.z < 1);

		Game.Do("axis Vertical 0", "move \"/First Person Controller\" -12 1 -40", "wait 0.5");
		Game.Do("button \"/First Person Controller\" hax", "axis Vertical 1", "wait 0.4");
		// With hax the forward speed is 50, ten times the 5 seen before.
		Assert.Equal(50, motor.movement.velocity.z, 3);
		for (int i = 0; i < 50 && !Game.Shows("The fire is too hot"); i++)
			Game.Do("wait 0.02");
		// Once the message shows, the motor is pushed back at 55, a tenth more than the hax speed.
		Assert.Equal(-55, motor.movement.velocity.z, 3);
		float z = motor.transform.position.z;
		Game.Do("axis Vertical 0", "wait 0.1");
		Assert.True(motor.transform.position.z < z);
		Game.Do("wait 4.1");
		Assert.False(Game.Shows("The fire is too hot"));

		Game.Play(6, "wait 0.1", "move /Player 4.5 1 -10", "wait 0.1");
		CharacterMotor climber = Game.Get<CharacterMotor>("/Player");
		// At this spot the climber's gravity is 0; once it is moved to x 0, gravity is back to 20.
		Assert.Equal(0, climber.movement.gravity);
		Game.Do("hold w 0.5");
		Assert.True(climber.transform.position.y > 2);
		Game.Do("move /Player 0 1 -10", "wait 0.1");
		Assert.Equal(20, climber.movement.gravity);
	}
}
