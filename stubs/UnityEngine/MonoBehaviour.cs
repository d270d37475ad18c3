// Stands in for the Unity engine: MonoBehaviour (lifecycle messages by reflection, coroutines) and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>
	/// Only isDone here; Unity's AsyncOperation also has progress, priority, allowSceneActivation
	/// and a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;

		public bool isDone { get { return m_Done; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Method;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal double m_WaitUntil;
		internal int m_Frame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			m_Owner = owner;
			m_Method = method;
			m_Stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (m_Wait is WaitForSeconds)
				{
					return Time.s_Time + 1e-5 >= m_WaitUntil;
				}
				if (m_Wait is WWW)
				{
					return ((WWW)m_Wait).isDone;
				}
				if (m_Wait is AsyncOperation)
				{
					return ((AsyncOperation)m_Wait).isDone;
				}
				if (m_Wait is Coroutine)
				{
					return ((Coroutine)m_Wait).m_Done;
				}
				return true;
			}
		}

		// Runs to the next yield; a yielded IEnumerator runs nested, its parent goes on when it ends.
		internal void Step()
		{
			m_Frame = EngineHost.s_Frame;
			while (!m_Done)
			{
				if (m_Stack.Count == 0)
				{
					m_Done = true;
					foreach (Coroutine co in EngineHost.s_Coroutines.ToArray())
					{
						if (co.m_Wait == this && !co.m_Done)
						{
							co.Step();
						}
					}
					return;
				}
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					EngineHost.Report(e);
					m_Done = true;
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					continue;
				}
				m_Wait = top.Current;
				if (m_Wait is IEnumerator)
				{
					m_Stack.Push((IEnumerator)m_Wait);
					continue;
				}
				if (m_Wait is WaitForSeconds)
				{
					m_WaitUntil = Time.s_Time + ((WaitForSeconds)m_Wait).m_Seconds;
				}
				return;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_OnEnableDone;
		internal bool m_Started;

		static Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

		// A lifecycle message (public or private, here or in a base class); returns what it returned.
		internal object Call(string message)
		{
			MethodInfo m = Message(GetType(), message);
			return m == null ? null : EngineHost.Invoke(this, m, null);
		}

		internal static MethodInfo Message(Type type, string message)
		{
			(Type, string) key = (type, message);
			MethodInfo m;
			if (!s_Messages.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				s_Messages[key] = m;
			}
			return m;
		}

		internal void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Call("Awake");
			}
			if (m_Enabled && !m_OnEnableDone && !m_Destroyed && gameObject.IsLive)
			{
				m_OnEnableDone = true;
				Call("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (m_OnEnableDone)
			{
				m_OnEnableDone = false;
				Call("OnDisable");
			}
		}

		internal void CallStart()
		{
			m_Started = true;
			IEnumerator routine = Call("Start") as IEnumerator;
			if (routine != null)
			{
				StartCoroutine(routine);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Begin(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = null;
			for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (c.Name == methodName && c.GetParameters().Length == (value == null ? 0 : 1) || c.Name == methodName && m == null)
					{
						m = c;
					}
				}
			}
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Begin((IEnumerator)m.Invoke(this, args), methodName);
		}

		Coroutine Begin(IEnumerator routine, string method)
		{
			if (!gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, method);
			EngineHost.s_Coroutines.Add(co);
			co.Step();
			return co;
		}

		/// <summary>
		/// Only the by-name stop is here; Unity can also stop one coroutine by its Coroutine or
		/// IEnumerator.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			Stop(co => co.m_Method == methodName);
		}

		public void StopAllCoroutines()
		{
			Stop(co => true);
		}

		void Stop(Predicate<Coroutine> which)
		{
			foreach (Coroutine co in EngineHost.s_Coroutines)
			{
				if (co.m_Owner == (object)this && which(co))
				{
					co.m_Done = true;
				}
			}
		}
	}
}
