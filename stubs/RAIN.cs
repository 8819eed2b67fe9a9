// Stand-in for the RAIN AI plug-in: AIRig runs an ordered list of nodes (RAINAction and
// RAINDecision subclasses, and Expression steps standing for the behaviour tree's own
// expressions) every frame while enabled; WorkingMemory; a Motor that moves the Body; waypoint
// sets that the host registers. Written from src/'s calls; see README.md.
using System;
using System.Collections.Generic;
using UnityEngine;
using RAIN.Action;

namespace RAIN.Core
{
	public class AI
	{
		internal AIRig rig;
		internal bool started;
		public RAIN.Memory.WorkingMemory WorkingMemory = new RAIN.Memory.WorkingMemory();
		public Motor Motor = new Motor();
		// The tree's nodes in the order that they run; a node that does not succeed ends the tick.
		public List<RAINAction> Behavior = new List<RAINAction>();

		internal AI(AIRig rig) { this.rig = rig; }

		// The rig's root object.
		public GameObject Body { get { return rig.transform.root.gameObject; } }

		internal void Tick()
		{
			if (!started)
			{
				started = true;
				foreach (RAINAction node in Behavior)
					node.Start(this);
			}
			foreach (RAINAction node in Behavior)
				if (node.Execute(this) != ActionResult.SUCCESS)
					break;
			Motor.Move(this);
		}

		internal void Halt()
		{
			if (started)
				foreach (RAINAction node in Behavior)
					node.Stop(this);
			started = false;
		}
	}

	// Moves the Body toward the position or object held under MoveTarget, at Speed, facing it, and
	// stops CloseEnoughDistance short of it.
	public class Motor
	{
		public bool AllowOffGraphMovement;
		public string MoveTarget;
		public float Speed = 3;
		public float CloseEnoughDistance = 1.5f;

		internal Motor Copy() { return (Motor)MemberwiseClone(); }

		internal void Move(AI ai)
		{
			object item = MoveTarget == null ? null : ai.WorkingMemory.GetItem(MoveTarget);
			GameObject target = item as GameObject;
			if (!(item is Vector3) && target == null)
				return;
			Transform body = ai.Body.transform;
			Vector3 to = target != null ? target.transform.position : (Vector3)item;
			to.y = body.position.y;
			if (Vector3.Distance(to, body.position) <= CloseEnoughDistance)
				return;
			body.LookAt(to);
			body.position = Vector3.MoveTowards(body.position, to, Speed * Time.deltaTime);
		}
	}

	public class AIRig : MonoBehaviour
	{
		public AI AI;

		public AIRig() { AI = new AI(this); }

		void Update() { AI.Tick(); }

		internal override void OnDisabled() { AI.Halt(); }

		// A clone's rig gets its own memory, motor and nodes, pointing into the clone.
		internal override void OnCloned(Dictionary<UnityEngine.Object, UnityEngine.Object> map)
		{
			AI source = AI;
			AI = new AI(this);
			foreach (KeyValuePair<string, object> item in source.WorkingMemory.items)
				AI.WorkingMemory.items[item.Key] = Engine.Remap(item.Value, map);
			AI.Motor = source.Motor.Copy();
			foreach (RAINAction node in source.Behavior)
				AI.Behavior.Add((RAINAction)node.Copy());
		}
	}
}

namespace RAIN.Memory
{
	public class WorkingMemory
	{
		internal readonly Dictionary<string, object> items = new Dictionary<string, object>();
		public object GetItem(string name)
		{
			object v;
			return items.TryGetValue(name, out v) ? v : null;
		}
		public void SetItem<T>(string name, T value) { items[name] = value; }
	}
}

namespace RAIN.Action
{
	public enum ActionResult { SUCCESS, RUNNING, FAILURE }

	public class RAINAction
	{
		public virtual void Start(RAIN.Core.AI ai) { }
		public virtual ActionResult Execute(RAIN.Core.AI ai) { return ActionResult.SUCCESS; }
		public virtual void Stop(RAIN.Core.AI ai) { }
		internal object Copy() { return MemberwiseClone(); }
	}

	public class RAINDecision : RAINAction { }
}

namespace RAIN.BehaviorTrees
{
	// A step of the tree's own, such as a timer or an assignment, given as code by the host.
	public class Expression : RAINAction
	{
		private readonly Func<RAIN.Core.AI, ActionResult> step;
		public Expression(Func<RAIN.Core.AI, ActionResult> step) { this.step = step; }
		public override ActionResult Execute(RAIN.Core.AI ai) { return step(ai); }
	}
}

namespace RAIN.Serialization
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RAINActionAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RAINDecisionAttribute : Attribute { }
}

namespace RAIN.Navigation
{
	public class NavigationManager
	{
		public static readonly NavigationManager Instance = new NavigationManager();
		internal readonly Dictionary<string, RAIN.Navigation.Waypoints.WaypointSet> sets = new Dictionary<string, RAIN.Navigation.Waypoints.WaypointSet>();

		// Host side: the level's waypoint sets.
		public void Register(RAIN.Navigation.Waypoints.WaypointSet set) { sets[set.Name] = set; }
		public RAIN.Navigation.Waypoints.WaypointSet GetWaypointSet(string name)
		{
			RAIN.Navigation.Waypoints.WaypointSet set;
			return sets.TryGetValue(name, out set) ? set : null;
		}
	}
}

namespace RAIN.Navigation.Waypoints
{
	public class Waypoint
	{
		public Vector3 position;
		public Waypoint(Vector3 position) { this.position = position; }
	}

	public class WaypointSet
	{
		public string Name;
		public List<Waypoint> Waypoints = new List<Waypoint>();

		// The index of the waypoint after the one nearest to position; past the last it wraps
		// when loop is set, else it stays on the last.
		public int GetNextSequentialWaypointIndex(Vector3 position, bool loop)
		{
			int nearest = 0;
			for (int i = 1; i < Waypoints.Count; i++)
				if (Vector3.Distance(Waypoints[i].position, position) < Vector3.Distance(Waypoints[nearest].position, position))
					nearest = i;
			int next = nearest + 1;
			return next < Waypoints.Count ? next : loop ? 0 : Waypoints.Count - 1;
		}
	}
}
