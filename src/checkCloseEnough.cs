/*
 * Tests whether the payload sits directly ahead within 2 units. It stores either the payload or
 * the "empty" object in "varNearPayload" and always reports SUCCESS, so later nodes must read that
 * item to branch.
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
public class checkCloseEnough : RAINAction
{
	
	public checkCloseEnough()
	{
		
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override ActionResult Execute(AI ai)
	{
		RaycastHit ray;
		var myself = ai.WorkingMemory.GetItem("myself") as GameObject;
		var payload = ai.WorkingMemory.GetItem("payload") as GameObject;
		var empty = ai.WorkingMemory.GetItem("empty") as GameObject;
		
		// The ray starts 1.1 units above the AI's origin and follows its forward direction. Only
		// the first collider hit counts, so anything in front of the payload blocks the match.
		var from = new Vector3(myself.transform.position.x,myself.transform.position.y+1.1f,myself.transform.position.z);
  		if (Physics.Raycast (from, myself.transform.TransformDirection (Vector3.forward), out ray, 2)) {
			if (ray.collider.tag == "Payload") {
				ai.WorkingMemory.SetItem<GameObject>("varNearPayload", payload);
			}
			else{
				ai.WorkingMemory.SetItem<GameObject>("varNearPayload", empty);
			}
		}
        else{
			ai.WorkingMemory.SetItem<GameObject>("varNearPayload", empty);
		}
		
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
