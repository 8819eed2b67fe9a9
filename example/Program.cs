// The example: the host's part of the game. It builds a level, then reads commands from standard
// input, one a line, feeding the input as a player would and running the frames.
//   dotnet run --project example -- [level] [spawn mode]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 1)
			Levels.SpawnMode = (SpawnType)Enum.Parse(typeof(SpawnType), args[1], true);
		Levels.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Session.Do(line);
		return 0;
	}
}

public static class Session
{
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frames(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.FixedStep); i > 0 && !Engine.QuitRequested; i--)
			Engine.Frame();
	}

	static GameObject Find(string path)
	{
		GameObject g = GameObject.Find(path);
		if (g == null)
			Console.WriteLine("no object " + path);
		return g;
	}

	// Runs one command: wait, key, hold, click, axis, mousedown, button, move, look, show, inspect.
	public static void Do(string line)
	{
		List<string> w = new List<string>();
		foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
			w.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
		if (w.Count == 0 || w[0].StartsWith("#"))
			return;
		string rest = string.Join(" ", w.GetRange(1, w.Count - 1));
		int n = w.Count;
		GameObject g;
		switch (w[0])
		{
			case "wait":
				Frames(Number(w[1]));
				break;
			case "key":
			case "hold":
				Input.PressKey(w[1]);
				if (w[0] == "key")
					Engine.Frame();
				else
					Frames(Number(w[2]));
				Input.ReleaseKey(w[1]);
				break;
			case "click":
				Input.ClickMouse(int.Parse(w[1]));
				Engine.Frame();
				break;
			case "axis":
				Input.SetAxis(string.Join(" ", w.GetRange(1, n - 2)), Number(w[n - 1]));
				break;
			case "mousedown":
				if ((g = Find(rest)) != null)
					Engine.Click(g);
				Engine.Frame();
				break;
			case "button":
				if ((g = Find(w[1])) != null)
				{
					if (n > 3)
						g.SendMessage(w[2], int.Parse(w[3]));
					else
						g.SendMessage(w[2]);
				}
				Engine.Frame();
				break;
			case "move":
			case "look":
				if ((g = Find(string.Join(" ", w.GetRange(1, n - 4)))) == null)
					break;
				Vector3 v = new Vector3(Number(w[n - 3]), Number(w[n - 2]), Number(w[n - 1]));
				if (w[0] == "move")
					g.transform.position = v;
				else
					g.transform.LookAt(v);
				break;
			case "show":
				foreach (GUIDraw d in GUI.Drawn)
					Console.WriteLine(d);
				GameObject canvas = GameObject.Find("/Canvas");
				if (canvas != null)
					Panels(canvas.transform, "");
				break;
			case "inspect":
				if ((g = Find(rest)) != null)
					Inspect(g);
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
	}

	// The canvas's own panels, which the engine draws apart from OnGUI.
	static void Panels(Transform t, string path)
	{
		foreach (Transform c in ChildrenOf(t))
			if (c.gameObject.activeSelf)
			{
				Console.WriteLine("panel " + path + c.name);
				Panels(c, path + c.name + "/");
			}
	}

	static IEnumerable<Transform> ChildrenOf(Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
			yield return t.GetChild(i);
	}

	static void Inspect(GameObject g)
	{
		Console.WriteLine(g.name + " at " + g.transform.position + " facing " + g.transform.eulerAngles);
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			bool on = c is Behaviour ? ((Behaviour)c).enabled : !(c is Collider) || ((Collider)c).enabled;
			Console.WriteLine("  " + c.GetType().Name + (on ? "" : " (disabled)"));
			foreach (string line in State(c))
				Console.WriteLine("    " + line);
		}
	}

	// Public fields and properties, those of the engine's base classes left out; an override is
	// shown where its base declares it.
	static IEnumerable<string> State(object o)
	{
		const BindingFlags own = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		for (Type t = o.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(UnityEngine.Object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(own))
				yield return f.Name + " = " + Show(f.GetValue(o));
			foreach (PropertyInfo p in t.GetProperties(own))
				if (p.GetIndexParameters().Length == 0 && p.GetGetMethod().GetBaseDefinition().DeclaringType == t)
					yield return p.Name + " = " + Show(p.GetValue(o, null));
		}
	}

	static string Show(object v)
	{
		if (v is UnityEngine.Object && !(v is Material))
			return (UnityEngine.Object)v ? ((UnityEngine.Object)v).name : "null";
		List<string> items = new List<string>();
		if (v is IDictionary)
		{
			foreach (DictionaryEntry e in (IDictionary)v)
				items.Add(e.Key + " = " + Show(e.Value));
			return "{" + string.Join(", ", items) + "}";
		}
		if (v is IEnumerable && !(v is string))
		{
			foreach (object o in (IEnumerable)v)
				items.Add(Show(o));
			return "[" + string.Join(", ", items) + "]";
		}
		if (v == null)
			return "null";
		// A value without text of its own, such as a Color, a material or the motor's movement,
		// shows its state.
		if (v.ToString() != v.GetType().ToString())
			return v.ToString();
		string state = string.Join(", ", State(v));
		return state == "" ? v.GetType().Name : "(" + state + ")";
	}
}
