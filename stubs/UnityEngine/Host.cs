// Stand-in for the Unity 4 engine's host-facing parts: Time, Application, Input, Screen, GUI, Event
// and Debug. Input answers from state that the host sets for the frame; GUI keeps each frame's draws
// so the host can print what the screen shows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Application
	{
		public static int loadedLevel;
		// Both take effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }
		public static void LoadLevelAdditive(int index) { Engine.RequestLoad(index, true); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public enum KeyCode { B, S, W, Escape }

	public static class Input
	{
		static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>();
		static readonly HashSet<int> clicks = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
		public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
		public static bool GetMouseButtonDown(int button) { return clicks.Contains(button); }
		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0;
		}

		// Host side: a key goes down (and stays held until released), a mouse button is clicked
		// for the next frame, an axis keeps its value until set again.
		public static void PressKey(string name)
		{
			down.Add(name.ToLowerInvariant());
			held.Add(name.ToLowerInvariant());
		}
		public static void ReleaseKey(string name) { held.Remove(name.ToLowerInvariant()); }
		public static void ClickMouse(int button) { clicks.Add(button); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame()
		{
			down.Clear();
			clicks.Clear();
		}
		internal static void Clear()
		{
			EndFrame();
			held.Clear();
			axes.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			normal.textColor = other.normal.textColor;
			fontSize = other.fontSize;
		}
	}

	// One thing that OnGUI drew: a label's text or a texture's name, where, turned by how many
	// degrees, and how opaque.
	public class GUIDraw
	{
		public string Text;
		public bool IsLabel;
		public Rect Rect;
		public float Angle;
		public float Alpha;
		public override string ToString()
		{
			string s = (IsLabel ? "label \"" + Text + "\"" : "texture " + Text) + " at " + Rect;
			if (Math.Abs(Angle) > 0.01f)
				s += " turned " + Vector3.F(Angle);
			return Alpha < 0.999f ? s + " alpha " + Vector3.F(Alpha) : s;
		}
	}

	public enum EventType { Layout, Repaint }

	// The GUI event that OnGUI runs for: each frame the engine calls OnGUI for Layout, then for
	// Repaint, and only Repaint draws.
	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUI
	{
		internal static readonly List<GUIDraw> drawn = new List<GUIDraw>();
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		// What OnGUI drew in the last frame.
		public static IList<GUIDraw> Drawn { get { return drawn.AsReadOnly(); } }

		static void Add(Rect r, string text, bool label, float alpha)
		{
			if (Event.current.type != EventType.Repaint)
				return;
			GUIDraw d = new GUIDraw();
			d.Text = text;
			d.IsLabel = label;
			d.Rect = r;
			d.Angle = (float)(Math.Atan2(matrix.m10, matrix.m00) * 180 / Math.PI);
			d.Alpha = alpha * color.a;
			drawn.Add(d);
		}
		public static void DrawTexture(Rect position, Texture image) { Add(position, image ? image.name : "(none)", false, 1); }
		public static void Label(Rect position, string text) { Add(position, text, true, 1); }
		public static void Label(Rect position, string text, GUIStyle style) { Add(position, text, true, style.normal.textColor.a); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			double a = angle * Math.PI / 180;
			Matrix4x4 r = Matrix4x4.identity;
			r.m00 = r.m11 = (float)Math.Cos(a);
			r.m10 = (float)Math.Sin(a);
			r.m01 = -r.m10;
			r.m03 = pivot.x - r.m00 * pivot.x - r.m01 * pivot.y;
			r.m13 = pivot.y - r.m10 * pivot.x - r.m11 * pivot.y;
			GUI.matrix = r * GUI.matrix;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		internal static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
