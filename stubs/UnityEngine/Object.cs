// Stands in for the Unity engine: Object (fake null, Destroy, Instantiate as a deep copy) and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.m_Name : m_Name; }
			set
			{
				if (this is Component)
				{
					((Component)this).gameObject.m_Name = value;
				}
				else
				{
					m_Name = value;
				}
			}
		}

		// Unity's "fake null": a destroyed object equals null.
		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object ? this == (Object)o : o == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Removed at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				EngineHost.s_PendingDestroy.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			if (obj is GameObject)
			{
				((GameObject)obj).DestroyNow();
			}
			else if (obj is Component && !(obj is Transform))
			{
				((Component)obj).gameObject.RemoveComponent((Component)obj);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null)
			{
				go.m_DontDestroyOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineHost.s_Objects)
			{
				T c = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject)
			{
				return Clone((GameObject)original);
			}
			if (original is Component)
			{
				Clone(((Component)original).gameObject, original);
				return s_LastCloneResult;
			}
			// A plain Object is copied shallowly with MemberwiseClone, so its reference fields
			// stay shared with the original, unlike Unity, which rebuilds the serialized fields of
			// the copy.
			Object o = (Object)original.MemberwiseClone();
			o.m_Name = original.m_Name + "(Clone)";
			return o;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		// ---- deep copy of an object tree; references into the tree point at the copies ----

		static Object s_LastCloneResult;

		static GameObject Clone(GameObject original, Object wanted = null)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			GameObject copy = CopyTree(original, null, map, pairs);
			copy.m_Name = original.m_Name + "(Clone)";
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			foreach (Component[] pair in pairs)
			{
				CopyFields(pair[0], pair[1], pair[0].GetType(), map, false);
			}
			s_LastCloneResult = wanted == null ? null : (Object)map[wanted];
			copy.Activate();
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
		{
			GameObject dst = new GameObject(src.m_Name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform;
			Transform dt = dst.transform;
			dt.m_Parent = parent;
			if (parent != null)
			{
				parent.m_Children.Add(dt);
			}
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component n = dst.NewComponent(c.GetType());
				if (c is Behaviour)
				{
					((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
				}
				map[c] = n;
				pairs.Add(new Component[] { c, n });
			}
			foreach (Transform child in st.m_Children)
			{
				CopyTree(child.gameObject, dt, map, pairs);
			}
			return dst;
		}

		// Instance fields of the game's (and the stand-ins') own classes; the engine's bookkeeping fields are left alone.
		// A component keeps its own initial value of what Unity does not serialize (delegates, dictionaries);
		// a plain class copy shares those.
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, bool plain)
		{
			for (Type t = type; t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType) && Copyable(f.FieldType))
					{
						f.SetValue(dst, Remap(f.GetValue(src), map));
					}
					else if (plain)
					{
						f.SetValue(dst, f.GetValue(src));
					}
				}
			}
		}

		// What Unity's serialization keeps: values, Objects, arrays, List<T>, plain classes (not other collections).
		static bool Copyable(Type t)
		{
			// Fields typed as object count as copyable here, while Unity does not serialize fields
			// of that type.
			if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t) || t == typeof(object))
			{
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return true;
			}
			// A class from a non-System assembly counts as copyable whether or not it carries
			// [Serializable]; Unity copies a custom class only when it is marked [Serializable].
			return !t.Assembly.FullName.StartsWith("System") && t.Assembly != typeof(object).Assembly;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			object done;
			if (map.TryGetValue(value, out done))
			{
				return done;
			}
			if (value is Object)
			{
				return value;
			}
			Type type = value.GetType();
			if (value is Array)
			{
				Array a = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				map[value] = copy;
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(Remap(a.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				map[value] = copy;
				foreach (object item in (IList)value)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			if (!Copyable(type) || value is Delegate)
			{
				return value;
			}
			object plain = RuntimeHelpers.GetUninitializedObject(type);
			// A plain instance reached twice maps to one shared copy here, whereas Unity
			// serializes such classes inline, so each reference gets its own copy.
			map[value] = plain;
			CopyFields(value, plain, type, map, true);
			return plain;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// Only the one-type constructor exists here; Unity's RequireComponent also takes two or
		/// three types.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
