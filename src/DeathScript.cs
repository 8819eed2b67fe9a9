/*
 * Behavior tree decision that fetches the Enemy component from the AI body on each run and logs a
 * message once its health is zero or below. It reports SUCCESS whatever the health is.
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


[RAINDecisionAttribute()]
[Serializable]
public class DeathScript : RAINDecision
{
	private int _lastRunning = 0;
	
	public DeathScript()
	{
		
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
		_lastRunning = 0;
	}
	
	public override ActionResult Execute(AI ai)
	{
		ActionResult result = ActionResult.SUCCESS;
		Enemy myHealth = ai.Body.GetComponent("Enemy") as Enemy;

		if (myHealth.health <= 0){
			Debug.Log("this is dying now");
		}
		

		return result;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
