// Stands in for NGUI's EventDelegate: an inspector notify entry (target + method name), called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	// An argument set in the inspector, such as the clicked button's object.
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
	}

	public MonoBehaviour target;
	public string methodName;
	public List<Parameter> parameters = new List<Parameter>();

	public void Execute()
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.Name == methodName && method.GetParameters().Length == parameters.Count)
				{
					method.Invoke(target, parameters.ConvertAll(p => (object)p.obj).ToArray());
					return;
				}
			}
		}
		Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType());
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].Execute();
		}
	}
}
