// Stands in for the Unity engine: GameObject (components, activation and its lifecycle messages, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;
		internal bool m_DontDestroyOnLoad;
		Transform m_Transform;

		public GameObject() : this("New Game Object")
		{
		}

		// Made while a view is read, the object is a template: not in the scene, never updated or found.
		public GameObject(string name)
		{
			this.name = name;
			m_InScene = !ViewLoader.s_Building;
			m_Transform = (Transform)NewComponent(typeof(Transform));
			if (m_InScene)
			{
				EngineHost.s_Objects.Add(this);
			}
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		// In the scene and active: what gets lifecycle messages, updates and coroutines.
		internal bool IsLive { get { return m_InScene && activeInHierarchy; } }

		// The old API: reads activeSelf, sets like SetActive.
		public bool active
		{
			get { return m_ActiveSelf; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
			{
				return;
			}
			bool was = IsLive;
			m_ActiveSelf = value;
			LiveChanged(was);
		}

		public void SetActiveRecursively(bool state)
		{
			bool was = IsLive;
			SetSubtree(state);
			LiveChanged(was);
		}

		void SetSubtree(bool state)
		{
			m_ActiveSelf = state;
			foreach (Transform child in m_Transform.m_Children)
			{
				child.gameObject.SetSubtree(state);
			}
		}

		// Activate and Deactivate only do what is due, so they may be run over a whole subtree.
		internal void LiveChanged(bool was)
		{
			if (IsLive)
			{
				Activate();
			}
			else if (was)
			{
				Deactivate();
			}
		}

		// Awake (first time) and OnEnable, parents before children, components in order.
		internal void Activate()
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (!IsLive)
				{
					return;
				}
				if (c is MonoBehaviour && !c.m_Destroyed)
				{
					((MonoBehaviour)c).Activate();
				}
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				if (child.gameObject.IsLive)
				{
					child.gameObject.Activate();
				}
			}
		}

		// OnDisable; the coroutines of an object that goes inactive stop.
		internal void Deactivate()
		{
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					mb.StopAllCoroutines();
					mb.Deactivate();
				}
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.gameObject.Deactivate();
			}
		}

		internal void DestroyNow()
		{
			if (m_Destroyed)
			{
				return;
			}
			if (IsLive)
			{
				Deactivate();
			}
			if (m_Transform.m_Parent != null)
			{
				m_Transform.m_Parent.m_Children.Remove(m_Transform);
			}
			Kill();
		}

		void Kill()
		{
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !mb.m_Destroyed)
				{
					mb.StopAllCoroutines();
					mb.Call("OnDestroy");
				}
				c.m_Destroyed = true;
			}
			m_Destroyed = true;
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.gameObject.Kill();
			}
		}

		internal void RemoveComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.StopAllCoroutines();
				mb.Deactivate();
				if (mb.m_Awoken)
				{
					mb.Call("OnDestroy");
				}
			}
			c.m_Destroyed = true;
			m_Components.Remove(c);
		}

		internal Component NewComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (m_InScene && c is MonoBehaviour)
			{
				EngineHost.s_Behaviours.Add((MonoBehaviour)c);
			}
			return c;
		}

		internal void AddRequired(Type type)
		{
			// Only the first type that a RequireComponent attribute names is added here; Unity
			// also adds the second and third types.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_Type0) == null)
				{
					AddComponent(r.m_Type0);
				}
			}
		}

		public Component AddComponent(Type componentType)
		{
			AddRequired(componentType);
			Component c = NewComponent(componentType);
			if (c is MonoBehaviour && IsLive)
			{
				((MonoBehaviour)c).Activate();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			Collect(typeof(T), includeInactive, list);
			return list.ConvertAll(c => (T)(object)c).ToArray();
		}

		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					list.Add(c);
				}
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				child.gameObject.Collect(type, includeInactive, list);
			}
		}

		// An active scene object by name or by the end of its path ("A/B/C"); the most recent if several.
		public static GameObject Find(string name)
		{
			// A leading '/' is trimmed, so unlike in Unity it does not limit the match to a root
			// object, and the bracketed Name[N] form works only here.
			return EngineHost.Find(name);
		}

		// Calls the method (public or private, with the argument or without any) on every component, as the engine does.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				MethodInfo m = FindMessage(c.GetType(), methodName, value);
				if (m != null)
				{
					received = true;
					EngineHost.Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		static MethodInfo FindMessage(Type type, string name, object value)
		{
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && (ps.Length == 0 || ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
					{
						return m;
					}
				}
			}
			return null;
		}
	}
}
