using UnityEngine;

// The player's horse: runs with the joystick while ridden, turns to the camera when it stands.
public class MyHorse : MonoBehaviour
{
	public BridgeRenderer bridgeRenderer;
	public float runSpeed = 9f;

	[HideInInspector]
	public AnimationCtrl animationCtrl = new AnimationCtrl();
	[HideInInspector]
	public bool isRidden = false;

	public const string AniRun = "run_horse";

	private bool needRotate = false;

	void Update()
	{
		// Only moves while ridden and the joystick is held.
		if (IsMoving())
		{
			Vector3 dir = CtrlPlayer.GetRockDir();
			transform.rotation = Quaternion.LookRotation(dir);
			transform.position += dir * runSpeed * Time.deltaTime;
			// Restarting only when the clip differs keeps the run clip from resetting its start
			// time every frame.
			if (animationCtrl.GetCurrentClip() != AniRun)
				animationCtrl.Play(AniRun, 1f);
		}
	}

	public bool IsMoving()
	{
		return isRidden && InputPool.IsTouchingRock;
	}

	// Turns to the camera; a turn of more than 45 degrees needs the turning animation
	public void RotateToCameraDir()
	{
		Vector3 dir = CtrlPlayer.GetCameraDir();
		// A dot below 0.7 means roughly more than 45 degrees. The flag stays set until StopRotate.
		if (Vector3.Dot(transform.forward, dir) < 0.7f)
			needRotate = true;
		transform.rotation = Quaternion.LookRotation(dir);
	}

	public void StopRotate()
	{
		needRotate = false;
	}

	public bool HorseNeedPlayRotateAni()
	{
		return needRotate;
	}
}

// The bridle between the rider's hand and the horse's head.
public class BridgeRenderer : MonoBehaviour
{
	private Transform from;
	private Transform to;

	public void SetTransform(Transform _from, Transform _to)
	{
		from = _from;
		to = _to;
	}

	void LateUpdate()
	{
		// Nothing moves until both ends are set.
		if (from != null && to != null)
			transform.position = (from.position + to.position) * 0.5f;
	}
}
