/*
 * Each subclass's Awake stores the latest instance in a static field.
 */
using UnityEngine;

public class MonoInstance<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T instance;

	protected virtual void Awake()
	{
		instance = this as T;
	}
}
