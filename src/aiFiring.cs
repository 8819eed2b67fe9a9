/*
 * Behavior tree action that broadcasts "AIShoot" to the AI body and its children, passing the
 * "varTarget" working memory item, then reports SUCCESS.
 */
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
public class AiFiring : RAINAction
{
	public enemyFire aiShot;
	
	public AiFiring()
	{
		
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override ActionResult Execute(AI ai)
	{
		ai.Body.BroadcastMessage("AIShoot",ai.WorkingMemory.GetItem("varTarget"));
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
