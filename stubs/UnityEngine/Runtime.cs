// Stand-in for the Unity engine (UnityEngine 4.x), not Unity itself: the frame, input, GUI buttons
// and levels, and Engine, the few calls through which the host plays the player's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		I, J, K, M, Y, Z, Space
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool pressed;
		internal static bool pressedBefore;

		// Counts from the bottom left of the screen.
		public static Vector3 mousePosition { get; private set; }

		// What the player holds in the coming frame: keys, axes, and the pointer (null: not held).
		public static void NextFrame(IEnumerable<KeyCode> keys, Dictionary<string, float> axisValues, Vector3? pointer)
		{
			heldBefore = held;
			held = new HashSet<KeyCode>(keys);
			axes = axisValues;
			pressedBefore = pressed;
			pressed = pointer.HasValue;
			if (pressed)
			{
				mousePosition = pointer.Value;
			}
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return heldBefore.Contains(key) && !held.Contains(key); }
		public static bool GetMouseButton(int button) { return pressed; }

		// 0 for an axis the host has not set.
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	// GUI rects count from the top left of the screen, the pointer from the bottom left.
	public static class GUI
	{
		// True on the frame the pointer goes down inside the button.
		public static bool Button(Rect position, string text) { return Held(position) && !Input.pressedBefore; }
		public static bool Button(Rect position, Texture image) { return Held(position) && !Input.pressedBefore; }

		// True on each frame the pointer is held inside the button.
		public static bool RepeatButton(Rect position, string text) { return Held(position); }
		public static bool RepeatButton(Rect position, Texture image) { return Held(position); }

		static bool Held(Rect position)
		{
			return Input.GetMouseButton(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The level loads at the end of the frame and replaces the scene.
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		// There is no browser: the address is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.Stopped = true;
		}
	}

	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		// The scenes the host builds, by level name.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// Sounds played, particles emitted and copies placed, until the host clears it.
		public static readonly List<Component> Fired = new List<Component>();
		public static bool Stopped;
		internal static int Copies;
		internal static string pendingLevel;

		public static void Load(string level)
		{
			Objects.Clear();
			Copies = 0;
			Scenes[level]();
			Application.loadedLevelName = level;
			Console.WriteLine("LoadLevel " + level);
		}

		static List<MonoBehaviour> Scripts()
		{
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		// One frame: Start once for each new script, then Update, then OnGUI; a level asked for
		// loads at the end.
		public static void Step()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().FindAll(s => !s.started)).Count > 0)
			{
				foreach (MonoBehaviour script in fresh)
				{
					script.started = true;
					script.Send("Start");
				}
			}
			foreach (MonoBehaviour script in Scripts())
			{
				script.Send("Update");
			}
			foreach (MonoBehaviour script in Scripts())
			{
				script.Send("OnGUI");
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		// The physics engine's report that other hit target, with one contact point.
		public static void Hit(GameObject target, GameObject other)
		{
			var collision = new Collision { collider = other.GetComponent<Collider>(), contacts = new ContactPoint[1] };
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
			{
				script.Send("OnCollisionEnter", collision);
			}
		}
	}
}
