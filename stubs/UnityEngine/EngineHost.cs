// Stands in for the Unity engine's player loop: the host's API (scenes, frames, input) over the scene's objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Each Frame advances game time by exactly this much times timeScale, and real time by
		/// exactly this much, whereas Unity measures each frame's real duration.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		// Exceptions thrown by the scripts' messages and coroutines (logged and swallowed, as the engine does).
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Object> s_PendingDestroy = new List<Object>();
		internal static List<KeyValuePair<string, AsyncOperation>> s_PendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		internal static int s_Frame;
		static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.transform.m_Parent == null)
				{
					go.DestroyNow();
				}
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_PendingDestroy.Clear();
			s_PendingLoads.Clear();
			s_Scenes.Clear();
			s_Frame = 0;
			Time.s_Time = 0;
			Time.s_Real = 0;
			Time.s_Delta = 0;
			Time.s_Scale = 1f;
			Input.s_NextKeys.Clear();
			Input.s_NextTouches = new Touch[0];
			Input.EndFrame();
			ViewLoader.s_Cache.Clear();
			Errors.Clear();
		}

		public static void RegisterScene(string name, Action build)
		{
			s_Scenes[name] = build;
		}

		// Drops every root not kept by DontDestroyOnLoad, then builds the scene.
		public static void LoadScene(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				throw new InvalidOperationException("Scene '" + name + "' is not registered (EngineHost.RegisterScene)");
			}
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
				{
					go.DestroyNow();
				}
			}
			Purge();
			build();
		}

		public static void Frame()
		{
			s_Frame++;
			Time.s_Delta = FrameTime * Time.s_Scale;
			Time.s_Time += Time.s_Delta;
			Time.s_Real += FrameTime;
			Input.BeginFrame();
			// Behaviours are started and updated in the order they were created, whereas Unity
			// fixes no such order without script execution settings.
			for (int i = 0; i < s_Behaviours.Count; i++)
			{
				MonoBehaviour mb = s_Behaviours[i];
				if (!mb.m_Started && Runs(mb))
				{
					mb.CallStart();
				}
			}
			Each("Update");
			WWW.Pace();
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!co.m_Done && (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.IsLive))
				{
					co.m_Done = true;
				}
				if (!co.m_Done && co.m_Frame != s_Frame && co.Ready)
				{
					co.Step();
				}
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
			Each("LateUpdate");
			while (s_PendingDestroy.Count > 0)
			{
				Object[] list = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in list)
				{
					Object.DestroyImmediate(o);
				}
			}
			Purge();
			if (s_PendingLoads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation>[] loads = s_PendingLoads.ToArray();
				s_PendingLoads.Clear();
				foreach (KeyValuePair<string, AsyncOperation> load in loads)
				{
					LoadScene(load.Key);
					load.Value.m_Done = true;
				}
			}
			Input.EndFrame();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Frame();
			}
		}

		// Frames until realtimeSinceStartup has advanced by the given seconds.
		public static void Wait(float seconds)
		{
			double end = Time.s_Real + seconds - 1e-6;
			while (Time.s_Real < end)
			{
				Frame();
			}
		}

		// An active scene object whose path ends with "A/B/C" (or whose name is the given one); the most recent if several.
		// "Name[N]" in the path is the Nth (from 1) of the same-named children of one parent, e.g. "Grid/Item(Clone)[3]/Buy".
		public static GameObject Find(string pathOrName)
		{
			string[] parts = pathOrName.Trim('/').Split('/');
			for (int i = s_Objects.Count - 1; i >= 0; i--)
			{
				GameObject go = s_Objects[i];
				if (go.IsLive && (go.name == pathOrName || EndsWith(go.transform, parts)))
				{
					return go;
				}
			}
			return null;
		}

		static bool EndsWith(Transform t, string[] parts)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.m_Parent)
			{
				string name = parts[i];
				int open = name.LastIndexOf('[');
				int n = 0;
				if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out n))
				{
					name = name.Substring(0, open);
				}
				if (t == null || t.name != name || (n > 0 && (t.m_Parent == null || t.m_Parent.m_Children.FindAll(c => c.name == name).IndexOf(t) != n - 1)))
				{
					return false;
				}
			}
			return true;
		}

		public static void PressKey(KeyCode k)
		{
			Input.s_NextKeys.Add(k);
		}

		public static void Touch(float x, float y)
		{
			Input.s_NextTouches = new Touch[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.IsLive;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started && Runs(mb))
				{
					mb.Call(message);
				}
			}
		}

		static void Purge()
		{
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e);
		}
	}
}
