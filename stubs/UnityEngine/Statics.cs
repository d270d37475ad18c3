// Stands in for the Unity engine: Time, Input, Screen, Application, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Simulated: one fixed step (EngineHost.FrameTime) per frame.
	public static class Time
	{
		internal static double s_Time;
		internal static double s_Real;
		internal static float s_Delta;
		internal static float s_Scale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_Delta; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float realtimeSinceStartup { get { return (float)s_Real; } }

		public static float timeScale
		{
			get { return s_Scale; }
			set { s_Scale = value; }
		}
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	// Fed by EngineHost.PressKey / Touch; what is fed counts for the next frame only.
	public static class Input
	{
		internal static HashSet<KeyCode> s_NextKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		internal static Touch[] s_NextTouches = new Touch[0];
		internal static Touch[] s_Touches = new Touch[0];

		internal static void BeginFrame()
		{
			s_Keys = s_NextKeys;
			s_NextKeys = new HashSet<KeyCode>();
			s_Touches = s_NextTouches;
			s_NextTouches = new Touch[0];
		}

		internal static void EndFrame()
		{
			s_Keys = new HashSet<KeyCode>();
			s_Touches = new Touch[0];
		}

		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		/// <summary>
		/// Any fed touch reads as a left-button press, and other buttons are always false, unlike
		/// Unity, which reports the real mouse.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Touches.Length > 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, unlike Unity, which reports the actual window or
		/// display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		// A desktop player: the scene bundle comes from the CDN URL (UNITY_WWW_HOSTMAP maps its host).
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static NetworkReachability internetReachability
		{
			get
			{
				return Environment.GetEnvironmentVariable("UNITY_INTERNET") == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		// Loads at the end of the current frame.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.s_PendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
	}

	// Kept in <UNITY_PLAYERPREFS_DIR>/playerprefs.json, written at every change.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
		}

		static Store s_Store;
		static string s_File;

		internal static string Folder
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_DIR") ?? Path.Combine(Path.GetTempPath(), "cowboy-playerprefs"); }
		}

		static Store Prefs
		{
			get
			{
				string file = Path.Combine(Folder, "playerprefs.json");
				if (file != s_File)
				{
					s_File = file;
					s_Store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
				}
				return s_Store;
			}
		}

		public static void Save()
		{
			Store s = Prefs;
			Directory.CreateDirectory(Folder);
			File.WriteAllText(s_File, JsonSerializer.Serialize(s));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Prefs.Ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs.Ints[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Ints.Clear();
			Save();
		}
	}
}
