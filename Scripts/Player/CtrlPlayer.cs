/*
 * Moves the character each frame from the joystick when its move type is RockCtrl, shows the gun
 * or the knife, and places the gun at the hands or the rest position. It keeps per-bullet-kind
 * clip counts on top of the saved pack totals in GameDataSave. Its animation methods wrap one
 * AnimationCtrl with fixed clip names and lengths; the player states start a clip with a Play
 * method and then poll the matching check each frame until it reports the given fraction done.
 */
using UnityEngine;

// The player's character: gun and knife, bullets in the clip and in the pack, walking with the joystick.
public class CtrlPlayer : MonoBehaviour
{
	public GameObject knife;
	public GameObject gun;
	public float moveSpeed = 4f;

	[HideInInspector]
	public AnimationCtrl animationCtrl = new AnimationCtrl();

	// Clips (name, length in seconds)
	public const string AniTakingGun = "takingGun";
	public const string AniGunAim = "gunAim";
	public const string AniGunIdle = "gunIdle";
	public const string AniReload = "reloadBullet";
	public const string AniShooting = "shooting";
	public const string AniPullInGun = "pullInGun";
	public const float ReloadTime = 1.2f;

	private static readonly Vector3 gunHandsPos = new Vector3(0.3f, 1.3f, 0.4f);
	private static readonly Vector3 gunFootPos = new Vector3(0.3f, 0.9f, 0f);

	// Bullets in the clip, by bullet kind (BulletType): a part of the saved bullets
	private int[] clipBullets = new int[3];
	private bool gunOnHands = false;
	private bool holdingGunIdle = false;
	private bool looking = false;
	private bool runningBack = false;
	private CommonMoveStates.MoveType moveType = CommonMoveStates.MoveType.Idle;
	private Vector3 velocity = Vector3.zero;

	void Update()
	{
		// Only RockCtrl recomputes velocity; other move types keep whatever SetCurrentVelocity or
		// SetCurrentMoveStates last set, and it is still applied below.
		if (moveType == CommonMoveStates.MoveType.RockCtrl)
		{
			velocity = Vector3.zero;
			if (IsMoving())
			{
				Vector3 dir = GetRockDir();
				// Moving away from the facing halves the speed, so 4 becomes 2 units per second;
				// the body turns to the joystick only while no look is active.
				velocity = dir * (runningBack ? moveSpeed * 0.5f : moveSpeed);
				if (!looking)
					SetRotation(dir);
			}
		}
		transform.position += velocity * Time.deltaTime;
	}

	// Joystick direction on the ground, relative to the camera
	public static Vector3 GetRockDir()
	{
		// The camera's ground direction is turned around the vertical axis by the finger's angle
		// on the joystick, then flattened and normalized.
		Vector3 dir = MathfVec.TurnVec3WithAngle(GetCameraDir(), MathfVec.GetFingerAngle(InputPool.RockTouchingPos), RotatePlane.Y);
		dir.y = 0;
		return dir.normalized;
	}

	public static Vector3 GetCameraDir()
	{
		Vector3 cameraFront = GameCtrl.GetInstance().cameraCtrl.transform.forward;
		cameraFront.y = 0;
		return cameraFront.normalized;
	}

	// Moving
	public bool IsMoving()
	{
		return InputPool.IsTouchingRock;
	}

	public void SetCurrentMoveStates(CommonMoveStates.MoveType type, object param)
	{
		moveType = type;
		velocity = Vector3.zero;
	}

	public void SetCurrentVelocity(Vector3 v)
	{
		velocity = v;
	}

	public void SetRotation(Vector3 dir)
	{
		transform.rotation = Quaternion.LookRotation(dir);
	}

	public void SetRotationCameraDir()
	{
		SetRotation(GetCameraDir());
	}

	public void RotateToCameraDir()
	{
		SetRotation(GetCameraDir());
	}

	// While aiming the body keeps its direction: walking away from it is slower
	public void JudgeRunBackFront()
	{
		// A negative dot product means the joystick points more than 90 degrees away from where
		// the body faces.
		runningBack = Vector3.Dot(transform.forward, GetRockDir()) < 0;
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public void EnableLook(LookType type, float fadeTime)
	{
		looking = true;
	}

	public void DisableLook(LookType type, float fadeTime)
	{
		looking = false;
		// Ending the look also ends the slower backward walk.
		runningBack = false;
	}

	// Weapons
	public void EnableGun()
	{
		gun.SetActiveRecursively(true);
		knife.SetActiveRecursively(false);
	}

	public void EnableKnife()
	{
		// The gun is moved to its rest position before it is hidden, so it reappears there.
		MountGunToFoot();
		gun.SetActiveRecursively(false);
		knife.SetActiveRecursively(true);
	}

	public void DisableKnife()
	{
		knife.SetActiveRecursively(false);
		// The gun stays visible only when the saved choice is gun mode.
		gun.SetActiveRecursively(MyPlayerLoader.GetMyPlayerRealtimeData().isUsingGun);
	}

	public void MountGunToHands()
	{
		gunOnHands = true;
		gun.transform.localPosition = gunHandsPos;
	}

	public void MountGunToFoot()
	{
		gunOnHands = false;
		gun.transform.localPosition = gunFootPos;
	}

	public bool IsHoldingGun()
	{
		return gunOnHands;
	}

	public void IsHoldingGunIdle(bool b)
	{
		holdingGunIdle = b;
	}

	// Bullets
	public GunType GetCurrentGunType()
	{
		return (GunType)GunLoader.GetGunOriData(MyPlayerLoader.GetMyPlayerRealtimeData().gun_kind_ID).gun_type;
	}

	private int GetBulletKind()
	{
		return GunLoader.GetGunOriData(MyPlayerLoader.GetMyPlayerRealtimeData().gun_kind_ID).bullet_ID;
	}

	private int GetClipSize()
	{
		switch (GetCurrentGunType())
		{
			case GunType.RightGun:
				return 6;
			case GunType.DoubleGun:
				return 12;
			case GunType.LongGunShotgun:
				return 2;
			default:
				return 5;
		}
	}

	private int GetPackBullets()
	{
		// Bullet kinds other than pistol and shotgun all draw on the rifle counter.
		switch ((BulletType)GetBulletKind())
		{
			case BulletType.Pistol_Pal:
				return GameDataSave.PistolBullet;
			case BulletType.Shotgun_Bul:
				return GameDataSave.ShotgunBullet;
			default:
				return GameDataSave.RilfeBullet;
		}
	}

	private void SubPackBullets(int n)
	{
		switch ((BulletType)GetBulletKind())
		{
			case BulletType.Pistol_Pal:
				GameDataSave.PistolBullet -= n;
				break;
			case BulletType.Shotgun_Bul:
				GameDataSave.ShotgunBullet -= n;
				break;
			default:
				GameDataSave.RilfeBullet -= n;
				break;
		}
	}

	public int GetClipBullets()
	{
		return clipBullets[GetBulletKind()];
	}

	public bool HasBulletsClip()
	{
		return GetClipBullets() > 0;
	}

	public bool HasBulletsGunType()
	{
		// Bullets outside the clip are pack minus clip: a pack of 8 with 6 loaded gives true, a
		// pack of 6 with 6 loaded gives false.
		return GetPackBullets() > GetClipBullets();
	}

	public bool CanReloadBullets()
	{
		// True when the clip is below its size and spare bullets exist, e.g. RightGun with 4 of 6
		// loaded and a pack of 8.
		return GetClipBullets() < GetClipSize() && HasBulletsGunType();
	}

	public void ReloadBullets()
	{
		// Fills the clip up to its size, or to the whole pack if that is smaller: after six shots
		// from a pack of 8 the pack is 2, so a RightGun clip becomes min(6, 2) = 2.
		clipBullets[GetBulletKind()] = Mathf.Min(GetClipSize(), GetPackBullets());
		UI_Manage.GetInstance().uiPlayingUICreator.CheckShootAndReloadButton();
	}

	public void SubBullets()
	{
		// Both counts drop together, keeping the clip a part of the pack.
		clipBullets[GetBulletKind()]--;
		SubPackBullets(1);
		UI_Manage.GetInstance().uiPlayingUICreator.CheckShootAndReloadButton();
	}

	// Animations
	public void PlayTakingGun_Player()
	{
		animationCtrl.Play(AniTakingGun, 0.6f);
	}

	public bool CanMountGunsOut_Player()
	{
		// 0.4 of the 0.6 s draw clip, 0.24 s.
		return animationCtrl.IsFinished(AniTakingGun, 0.4f);
	}

	public bool IsTakingGunFinished_Player(float part)
	{
		return animationCtrl.IsFinished(AniTakingGun, part);
	}

	public void PlayGunHoldingAim_Player()
	{
		animationCtrl.Play(AniGunAim, 1f);
	}

	public void PlayGunHoldingIdle_Player()
	{
		animationCtrl.Play(AniGunIdle, 1f);
	}

	public void PlayReloadBullet_Player()
	{
		animationCtrl.Play(AniReload, ReloadTime);
	}

	public bool IsReloadBulletFinish_Player(float part)
	{
		return animationCtrl.IsFinished(AniReload, part);
	}

	public void PlayShootingAni_Player()
	{
		animationCtrl.Play(AniShooting, 0.5f);
	}

	public bool IsAniReachShoot1_Player()
	{
		return animationCtrl.IsFinished(AniShooting, 0.3f);
	}

	public bool IsAniReachShoot2_Player()
	{
		return animationCtrl.IsFinished(AniShooting, 0.6f);
	}

	public bool IsShootAniFinish_Player(float part)
	{
		return animationCtrl.IsFinished(AniShooting, part);
	}

	public void PlayPullInGunsFromIdle()
	{
		animationCtrl.Play(AniPullInGun, 0.6f);
	}

	public bool CanMountGunsIn()
	{
		// 0.5 of the 0.6 s pull-in clip, 0.3 s.
		return animationCtrl.IsFinished(AniPullInGun, 0.5f);
	}

	public bool IsPullInGunFinishedFromIdle(float part)
	{
		return animationCtrl.IsFinished(AniPullInGun, part);
	}
}
