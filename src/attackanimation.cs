/*
 * Behavior tree action that broadcasts "attackDamage" to the AI body and its children on every
 * execution and reports SUCCESS.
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
public class attackanimation : RAINAction
{
	
	public attackanimation()
	{
		
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override ActionResult Execute(AI ai)
	{
		ai.Body.BroadcastMessage("attackDamage");
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
