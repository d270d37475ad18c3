// Stands in for NGUI's RealTime: time that runs while Time.timeScale is 0.
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
