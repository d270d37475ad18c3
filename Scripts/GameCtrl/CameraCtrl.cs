using UnityEngine;

// The fight camera.
public class CameraCtrl : MonoBehaviour
{
	public CameraTBOrbit cameraTBOrbit;
}


// Orbit camera: stays behind and above the player; closer while a gun is held.
public class CameraTBOrbit : MonoBehaviour
{
	public bool EnableFollowPlayerLook = false;
	public float distance = 6;
	public float aimDistance = 3;
	public float height = 2;

	/// <summary>
	/// This runs in LateUpdate, so it follows where the player ended up this frame.
	/// </summary>
	void LateUpdate()
	{
		GameCtrl gameCtrl = GameCtrl.GetInstance();
		Vector3 target = gameCtrl.m_pCtrlPlayer.ctrlPlayer.GetPosition();
		float d = gameCtrl.isHoldingGun ? aimDistance : distance;
		Vector3 forward = transform.forward;
		// Only the camera's horizontal facing is used, and the height is fixed above the target.
		// Facing (0, -0.5, 0.87) with d = 6 and the target at the origin puts it at (0, 2, -5.22).
		transform.position = new Vector3(target.x - forward.x * d, target.y + height, target.z - forward.z * d);
	}
}


// The small map in the corner of the fight view.
public class MiniMapCtrl : MonoBehaviour
{
	public static MiniMapCtrl Instance;

	public GameObject objectHints;

	void Awake()
	{
		Instance = this;
	}

	public void Show(MiniMapState state)
	{
		gameObject.SetActiveRecursively(true);
		// Hints show only for MiniMapWithHints; the map itself is always turned on.
		objectHints.SetActiveRecursively(state == MiniMapState.MiniMapWithHints);
	}
}
