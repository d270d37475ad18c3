// Stands in for the Unity engine's Java bridge: AndroidJavaClass / AndroidJavaObject reach C# stand-ins of the Java classes by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Unity's public constructor that takes a Java class name and arguments, its instance Call,
	/// Get and Set methods, and its SetStatic method are absent here, so these objects come only
	/// from AndroidJavaClass or from wrapped results.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		internal object m_Object;
		internal Type m_Type;

		internal AndroidJavaObject(Type type, object o)
		{
			m_Type = type;
			m_Object = o;
		}

		// The C# type whose full name is the Java class name (the stand-ins live in the AndroidJava assembly).
		internal static Type Resolve(string className)
		{
			try
			{
				Type t = Assembly.Load("AndroidJava").GetType(className);
				if (t != null)
				{
					return t;
				}
			}
			catch (System.IO.IOException)
			{
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className);
				if (t != null)
				{
					return t;
				}
			}
			throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		object Invoke(string methodName, bool isStatic, object[] args)
		{
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in m_Type.GetMethods(flags))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != methodName || ps.Length != args.Length)
				{
					continue;
				}
				object[] values = new object[args.Length];
				bool fits = true;
				for (int i = 0; i < args.Length && fits; i++)
				{
					values[i] = Argument(args[i], ps[i].ParameterType, out fits);
				}
				if (fits)
				{
					try
					{
						return m.Invoke(isStatic ? null : m_Object, values);
					}
					catch (TargetInvocationException e)
					{
						throw new AndroidJavaException(e.InnerException.ToString());
					}
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "") + "method '" + methodName + "' with " + args.Length + " arguments in " + m_Type.FullName);
		}

		static object Argument(object a, Type type, out bool fits)
		{
			fits = true;
			if (a is AndroidJavaObject && !typeof(AndroidJavaObject).IsAssignableFrom(type))
			{
				a = ((AndroidJavaObject)a).m_Object;
			}
			if (a == null || type.IsInstanceOfType(a))
			{
				fits = a != null || !type.IsValueType;
				return a;
			}
			if (a is IConvertible && (type.IsPrimitive || type == typeof(string)))
			{
				return Convert.ChangeType(a, type);
			}
			fits = false;
			return null;
		}

		static T Result<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(value.GetType(), value);
			}
			if (value == null || value is T)
			{
				return (T)value;
			}
			return (T)Convert.ChangeType(value, typeof(T));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, true, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Result<ReturnType>(Invoke(methodName, true, args));
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Result<FieldType>(Member(fieldName, true));
		}

		object Member(string name, bool isStatic)
		{
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			object target = isStatic ? null : m_Object;
			FieldInfo f = m_Type.GetField(name, flags);
			if (f != null)
			{
				return f.GetValue(target);
			}
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + name + " in " + m_Type.FullName);
		}

		/// <summary>
		/// Nothing is released here, whereas in Unity Dispose frees the object's Java reference.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Resolve(className), null)
		{
		}
	}
}
