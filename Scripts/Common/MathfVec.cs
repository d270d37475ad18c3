using System;
using UnityEngine;

public static class MathfVec
{
	// Day number (days since 1970) of the device's local date.
	public static int GetNativeDayTime()
	{
		return (DateTime.Now - new DateTime(1970, 1, 1)).Days;
	}

	// Day number of the server time the platform supplied (AndroidUnityInteract.ResetServeTime).
	public static int GetServeDayTime()
	{
		// Whole days of 86,400 s, so 172,800 gives 2. Returns 0 until a server time has been set.
		return (int)(AndroidUnityInteract.GetServeTime() / 86400);
	}

	public static bool ServeTimeReady()
	{
		return AndroidUnityInteract.GetServeTime() > 0;
	}

	// Angle in degrees of the joystick position, 0 = up (forward), clockwise positive.
	public static float GetFingerAngle(Vector2 pos)
	{
		// Atan2(x, y): (1,0) gives 90, (0,-1) gives 180 and (-1,0) gives -90, within -180 to 180.
		return Mathf.Atan2(pos.x, pos.y) * Mathf.Rad2Deg;
	}

	// Turns v by angle degrees around the axis of the plane.
	public static Vector3 TurnVec3WithAngle(Vector3 v, float angle, RotatePlane plane)
	{
		float rad = angle * Mathf.Deg2Rad;
		float c = Mathf.Cos(rad);
		float s = Mathf.Sin(rad);
		switch (plane)
		{
			case RotatePlane.X:
				return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			case RotatePlane.Z:
				return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			// Y plane. With Z, (1,0,0) turned by 90 gives (0,1,0).
			default:
				return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
		}
	}
}
