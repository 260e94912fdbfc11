// Stand-in for the Unity engine's time, input, settings and player services (not the engine's code). Input
// buttons and axes come from ProjectSettings/InputManager.txt and layer names from
// ProjectSettings/TagManager.txt, both copied beside the built game.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Space, Return, Escape, LeftShift, RightShift, LeftArrow, RightArrow, P, X, Z, Mouse0 }

	internal static class ProjectSettings
	{
		/// <summary>The "name: values" lines of a settings file; blank lines and # comments are skipped.</summary>
		internal static Dictionary<string, string[]> Read(string file)
		{
			var entries = new Dictionary<string, string[]>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", file)))
			{
				int colon = line.IndexOf(':');
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#") || colon < 0)
					continue;
				entries[line.Substring(0, colon).Trim()] =
					line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			}
			return entries;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Keys change between frames; a press or release shows in GetKeyDown / GetKeyUp for the one frame that
	/// follows it. A button is held while any of its keys is; an axis lists its negative key, then its positive one.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static bool reset;
		static Dictionary<string, string[]> buttons;

		internal static void Press(KeyCode key)
		{
			if (held.Add(key))
				pressed.Add(key);
		}

		internal static void Release(KeyCode key)
		{
			if (held.Remove(key))
				released.Add(key);
		}

		internal static void NextFrame()
		{
			down = pressed;
			up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
			reset = false;
		}

		internal static void Clear()
		{
			held.Clear();
			pressed.Clear();
			released.Clear();
			NextFrame();
		}

		public static bool GetKeyDown(KeyCode key) => !reset && down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !reset && up.Contains(key);
		static bool Held(KeyCode key) => !reset && held.Contains(key);

		static KeyCode[] Keys(string name)
		{
			buttons ??= ProjectSettings.Read("InputManager.txt");
			return Array.ConvertAll(buttons[name], k => Enum.Parse<KeyCode>(k));
		}

		public static bool GetButton(string name) => Array.Exists(Keys(name), Held);
		public static bool GetButtonDown(string name) => Array.Exists(Keys(name), GetKeyDown);
		public static bool GetButtonUp(string name) => Array.Exists(Keys(name), GetKeyUp);

		public static float GetAxis(string name)
		{
			KeyCode[] keys = Keys(name);
			return (Held(keys[1]) ? 1 : 0) - (Held(keys[0]) ? 1 : 0);
		}

		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

		/// <summary>Every key and axis reads as released for the rest of the frame.</summary>
		public static void ResetInputAxes() => reset = true;
	}

	public struct LayerMask
	{
		static Dictionary<string, string[]> layers;
		public int value;

		public static string LayerToName(int layer)
		{
			layers ??= ProjectSettings.Read("TagManager.txt");
			return layers.TryGetValue(layer.ToString(), out string[] name) ? name[0] : string.Empty;
		}
	}

	/// <summary>Whole numbers kept in a plain text file of key=value lines: read on first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		internal static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
						if (line.Contains('='))
							values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
			}
			return values;
		}

		public static int GetInt(string key) => Values().TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => Values()[key] = value;

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values())
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Application
	{
		internal static bool quit;

		/// <summary>Quitting writes PlayerPrefs.</summary>
		public static void Quit()
		{
			quit = true;
			PlayerPrefs.Save();
		}

		/// <summary>There is no scene file to read: the objects stay and get OnLevelWasLoaded after the frame.</summary>
		public static void LoadLevel(string name) => Scene.levelLoaded = true;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static bool showCursor = true;
		public static Resolution currentResolution => new Resolution { width = width, height = height };
	}

	/// <summary>The player log is standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) => Console.Error.WriteLine("DrawRay " + start + " " + dir);
	}

	/// <summary>Editor drawing: keeps its values and draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
