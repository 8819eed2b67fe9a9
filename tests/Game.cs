// Helpers: a level built by the example's builders, played by the example's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static void Play(int level, params string[] commands)
	{
		Levels.SpawnMode = null;
		Levels.Start(level);
		Do(commands);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Session.Do(c);
	}

	public static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	// The arm's launcher for an ammo name, active or not.
	public static GameObject Launcher(string name)
	{
		return GameObject.Find("/First Person Controller/Arm").transform.FindChild(name).gameObject;
	}

	public static bool Shows(string text) { return GUI.Drawn.Any(d => d.Text == text); }

	public static GUIDraw Drawn(string text) { return GUI.Drawn.First(d => d.Text == text); }

	// A script's private field, as its inspector in debug mode shows it.
	public static object Private(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// What the commands printed.
	public static string Output(params string[] commands)
	{
		TextWriter was = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		try { Do(commands); }
		finally { Console.SetOut(was); }
		return text.ToString();
	}
}

public static class Enemies
{
	// Stage 1 with no enemies of the manager's own, for tests that place theirs.
	public static void Quiet(int level)
	{
		Game.Play(level);
		Game.Get<EnemyManager>("/EnemyManager").spawn = false;
	}

	// An enemy placed and told its memory, as the manager's spawns do.
	public static GameObject Spawn(bool shooter, float x, float z)
	{
		EnemyManager m = Game.Get<EnemyManager>("/EnemyManager");
		GameObject e = (GameObject)UnityEngine.Object.Instantiate(shooter ? m.enemyShoot : m.enemyMelee, new Vector3(x, 0, z), Quaternion.identity);
		e.GetComponent<Enemy>().updateEnemy(m.gameObject, m.player, m.survivalPlayerCheck);
		RAIN.Core.AIRig rig = (RAIN.Core.AIRig)e.GetComponentInChildren(typeof(RAIN.Core.AIRig));
		rig.AI.WorkingMemory.SetItem<GameObject>("payload", GameObject.Find("/Payload"));
		rig.AI.WorkingMemory.SetItem<GameObject>("player", m.player);
		rig.AI.WorkingMemory.SetItem<GameObject>("myself", e);
		return e;
	}

	public static RAIN.Memory.WorkingMemory Memory(GameObject enemy)
	{
		return ((RAIN.Core.AIRig)enemy.GetComponentInChildren(typeof(RAIN.Core.AIRig))).AI.WorkingMemory;
	}
}
