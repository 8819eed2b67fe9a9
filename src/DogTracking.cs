using System;
using UnityEngine;
using RAIN.Core;
using RAIN.Action;
using RAIN.Navigation.Waypoints;
using RAIN.Navigation;
using RAIN.BehaviorTrees;
using RAIN.Serialization;
using RAIN.Memory;

[RAINActionAttribute()]
[Serializable]
public class DogTracking : RAINAction
{

	public DogTracking()
	{
		
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override ActionResult Execute(AI ai)
	{
		// The target is read once per run, so movement goes to where it stood at that moment; a
		// missing target throws here.
		var target = ai.WorkingMemory.GetItem("target") as GameObject;
		var tempPos = target.transform.position;
		Debug.Log(tempPos);
		// Lets the motor leave the waypoint graph so the AI can reach the target's position
		// anywhere on its navmesh.
		ai.Motor.AllowOffGraphMovement = true;
		ai.WorkingMemory.SetItem<Vector3>("varMoveTo", tempPos);// used the base sample graph of rain and the movement is confiened to those waypoints
		//so to get the ai a track any where we need to use AllowOffGraphMovement so that the ai can move any whre within its navmesh
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
