/*
 * Builds the player from a prefab, finds its character and horse, and drives them with a state
 * machine that starts on foot. Each Update first turns a weapon changed elsewhere into a
 * ChangedWeapon message to itself, then runs the machine, then keeps the rider on the horse. The
 * states call back into its helpers: mounting and dismounting are multi-frame steps that return
 * true when done, aiming picks the nearest active target on a timer, and hits are delivered with
 * SendMessage("BeHit", damage). MyCtrlPlayerData holds the step and timer state the states share.
 */
using System.Collections.Generic;
using UnityEngine;
using MyCtrlPlayerStates;

public enum ShootWithHorseStates { Null, IsTakingGuns, GunOnHandsAimed, GunBulletReload, BeforeShoot1, BeforeShoot2, AfterShoot, IsPullInGuns }

// What the equipped clothes add: each piece bought with gems gives 10% more gold and one free continue a day.
public class PropertyAdd
{
	public float GetMoreGold = 0f;
	public int FreeContinueTimes = 0;

	/// <summary>
	/// Recounts from scratch on each call: two of three pieces priced in gems give
	/// FreeContinueTimes 2 and GetMoreGold 0.2.
	/// </summary>
	public void Update(MyPlayerRealtimeData player)
	{
		FreeContinueTimes = 0;
		foreach (int id in new int[] { player.head_ID, player.body_ID, player.pant_ID })
		{
			if (ClothesLoader.GetClothesOriDataID(id).price_gem > 0)
				FreeContinueTimes++;
		}
		GetMoreGold = 0.1f * FreeContinueTimes;
	}
}

public class MyCtrlPlayerData
{
	public ShootWithoutHorseStates currentShootWithoutHorseState = ShootWithoutHorseStates.Null;
	public ShootWithHorseStates currentShootWithHorseState = ShootWithHorseStates.Null;
	public KnifeAttackStates currentKnifeAttackState = KnifeAttackStates.Null;
	public GetOnHorseStates currentGetOnHorseStates = GetOnHorseStates.Null;
	public GetOffHorseStates currentGetOffHorseStates = GetOffHorseStates.Null;
	public RunWithHorseStates currentRunWithHorseStates = RunWithHorseStates.Null;

	/// <summary>
	/// In the mounted shooting state, m_tTimeRegulator is the idle timeout before the gun is put
	/// away, m_tTimeShootRegulator the shot cooldown, and m_tTimeUpdateAimTarget the pause between
	/// aim-target searches.
	/// </summary>
	public FlexibleTimeRegulator m_tTimeRegulator = new FlexibleTimeRegulator();
	public FlexibleTimeRegulator m_tTimeShootRegulator = new FlexibleTimeRegulator();
	public FlexibleTimeRegulator m_tTimeUpdateAimTarget = new FlexibleTimeRegulator();

	public bool ReadyToReloadBullets = false;
	public PropertyAdd m_dPropertyAdd = new PropertyAdd();
}

// The player entity: its character and horse (view Prefabs/MyCtrlPlayer) and the state machine that drives them.
public class MyCtrlPlayer : BaseEntity
{
	public enum AimTargetState { Nobody, Aimed }

	public MyCtrlPlayerData m_dMyCtrlPlayerData = new MyCtrlPlayerData();
	public CtrlPlayer ctrlPlayer;
	public MyHorse myHorse;

	// Whatever can be hit (none unless the game adds some); hits call "BeHit(damage)" on it
	public List<GameObject> targets = new List<GameObject>();
	public GameObject aimTarget;
	public AimTargetState aimState = AimTargetState.Nobody;
	public bool isOnHorse = false;

	public const float AimRange = 30f;
	public const float KnifeRange = 2.5f;
	public const float GetOnHorseRange = 3f;
	public const string AniGetOnHorse = "getOnHorse";
	public const string AniGetOffHorse = "getOffHorse";
	public const string AniHorseTurn = "turn_horse";
	public const string AniHorseIdle = "idle_horse";
	public const string AniHorseStop = "stop_horse";

	private StateMachine<MyCtrlPlayer> m_pStateMachine;
	private int lastGunID;
	private bool lastUsingGun;

	public MyCtrlPlayer()
	{
		GameObject view = (GameObject)Object.Instantiate(Resources.Load("Prefabs/MyCtrlPlayer"));
		view.name = "MyCtrlPlayer";
		ctrlPlayer = view.transform.GetComponentInChildren<CtrlPlayer>();
		myHorse = view.transform.GetComponentInChildren<MyHorse>();

		MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
		m_dMyCtrlPlayerData.m_dPropertyAdd.Update(player);
		lastGunID = player.gun_kind_ID;
		lastUsingGun = player.isUsingGun;
		ctrlPlayer.DisableKnife();
		ctrlPlayer.MountGunToFoot();
		myHorse.bridgeRenderer.gameObject.SetActiveRecursively(false);

		// The state machine is built last, after ctrlPlayer is found and the weapons are set up,
		// because the starting state works through ctrlPlayer.
		m_pStateMachine = new StateMachine<MyCtrlPlayer>(this);
		m_pStateMachine.SetGlobalState(MyCtrlPlayerGlobalState.Instance);
		m_pStateMachine.ChangeState(RunWithoutHorseState.Instance);
	}

	public StateMachine<MyCtrlPlayer> GetFSM()
	{
		return m_pStateMachine;
	}

	public void Update()
	{
		// A weapon equipped in the shop
		MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
		// A change in either the gun kind or the gun mode sends one message and updates the cache,
		// so the message goes out once per change.
		if (player.gun_kind_ID != lastGunID || player.isUsingGun != lastUsingGun)
		{
			lastGunID = player.gun_kind_ID;
			lastUsingGun = player.isUsingGun;
			MessageDispatcher.Instance.DispatchMsg(ID(), ID(), FSMMessageType.MyCtrl_ChangedWeapon);
		}
		m_pStateMachine.Update();
		// Runs after the state machine, so a mount finished this frame already pins the character
		// one unit above the horse.
		if (isOnHorse)
			ctrlPlayer.transform.position = myHorse.transform.position + Vector3.up;
	}

	public override bool HandleMessage(Telegram msg)
	{
		return m_pStateMachine.HandleMessage(msg);
	}

	public void ChangeClothes(ClothesType type, int id)
	{
		m_dMyCtrlPlayerData.m_dPropertyAdd.Update(MyPlayerLoader.GetMyPlayerRealtimeData());
	}

	// The horse looks the same whichever it is
	public void ChangeHorse(int id)
	{
	}

	// Horse
	public GetOnHorseType JudgePlayerGetOnHorseType()
	{
		// The offset is measured on the ground plane; beyond 3 units the horse is out of reach.
		Vector3 toHorse = myHorse.transform.position - ctrlPlayer.GetPosition();
		toHorse.y = 0;
		if (toHorse.magnitude > GetOnHorseRange)
			return GetOnHorseType.Null;
		float side = Vector3.Dot(toHorse, myHorse.transform.right);
		// The player counts as behind the horse when the horse lies more ahead along its own
		// facing than to either side: 2 units straight behind gives forward 2 against side 0, so
		// Back; otherwise a positive side means the player stands on the horse's left.
		if (Vector3.Dot(toHorse, myHorse.transform.forward) > Mathf.Abs(side))
			return GetOnHorseType.Back;
		return side > 0 ? GetOnHorseType.Left : GetOnHorseType.Right;
	}

	// The horse can be called from afar when the player owns one
	public bool CanRideHorse(ref string tips)
	{
		// A horse_ID of zero or more counts as owning a horse; otherwise tips is set for the
		// caller to show.
		if (MyPlayerLoader.GetMyPlayerRealtimeData().horse_ID >= 0)
			return true;
		tips = MyString.NoHorse;
		return false;
	}

	// Called every frame of the GetOnHorse state; true once the player sits on the horse
	public bool GetOnHorse()
	{
		// The current clip serves as the progress marker: the first call starts the clip and later
		// calls wait for it; a call made after true has been returned starts over, because the
		// idle clip has replaced it.
		if (ctrlPlayer.animationCtrl.GetCurrentClip() != AniGetOnHorse)
		{
			// A horse out of reach is brought to 1.5 units on the player's right before mounting.
			if (JudgePlayerGetOnHorseType() == GetOnHorseType.Null)
				myHorse.transform.position = ctrlPlayer.GetPosition() + ctrlPlayer.transform.right * 1.5f;
			ctrlPlayer.SetCurrentMoveStates(CommonMoveStates.MoveType.Idle, null);
			ctrlPlayer.MountGunToFoot();
			ctrlPlayer.DisableKnife();
			ctrlPlayer.animationCtrl.Play(AniGetOnHorse, 1f);
			return false;
		}
		if (!ctrlPlayer.animationCtrl.IsFinished(AniGetOnHorse, 1f))
			return false;
		// isRidden lets the horse follow the joystick from now on; the rider takes the horse's
		// facing.
		isOnHorse = true;
		myHorse.isRidden = true;
		ctrlPlayer.transform.rotation = myHorse.transform.rotation;
		ctrlPlayer.animationCtrl.PlayAnimation(1f, AnimationType.horseIdleForTransition, true);
		myHorse.animationCtrl.PlayAnimation(1f, AnimationType.IdleForTransition_horse, true);
		return true;
	}

	// Called every frame of the GetOffHorse state; true once the player stands beside the horse
	public bool GetOffHorse(bool withAnimation)
	{
		// The first call clears isRidden so the horse stops running during the clip; with
		// withAnimation false the player is set down in a single call.
		if (withAnimation && ctrlPlayer.animationCtrl.GetCurrentClip() != AniGetOffHorse)
		{
			myHorse.isRidden = false;
			ctrlPlayer.MountGunToFoot();
			ctrlPlayer.animationCtrl.Play(AniGetOffHorse, 1f);
			return false;
		}
		if (withAnimation && !ctrlPlayer.animationCtrl.IsFinished(AniGetOffHorse, 1f))
			return false;
		isOnHorse = false;
		myHorse.isRidden = false;
		// The player lands 1.5 units on the horse's left.
		ctrlPlayer.transform.position = myHorse.transform.position - myHorse.transform.right * 1.5f;
		ctrlPlayer.animationCtrl.PlayAnimation(1f, AnimationType.bothHandsIdle_01_ForTransition, true);
		return true;
	}

	public void PlayPlayHorseTurnAni(bool force)
	{
		// force skips the horse's own need-to-turn check; a turn clip already playing is never
		// restarted, and starting one clears the need.
		if ((force || myHorse.HorseNeedPlayRotateAni()) && !IsHorsePlayingTurning())
		{
			myHorse.StopRotate();
			myHorse.animationCtrl.Play(AniHorseTurn, 0.5f);
		}
	}

	public bool IsHorsePlayingTurning()
	{
		return myHorse.animationCtrl.IsPlaying(AniHorseTurn);
	}

	public void PlayPlayHorseIdle()
	{
		myHorse.animationCtrl.Play(AniHorseIdle, 3f);
		ctrlPlayer.animationCtrl.Play(AniHorseIdle, 3f);
	}

	public bool IsIdleFinished()
	{
		return myHorse.animationCtrl.IsFinished(AniHorseIdle, 1f);
	}

	public void PlayStopAnimationNoGun()
	{
		myHorse.animationCtrl.Play(AniHorseStop, 0.8f);
		ctrlPlayer.animationCtrl.Play(AniHorseStop, 0.8f);
	}

	public bool IsHorseSpeedFinished(float part)
	{
		return myHorse.animationCtrl.IsFinished(AniHorseStop, part);
	}

	// Aiming and hits
	public void UpdateAimTarget()
	{
		// Searches at most once per ParamData.AimTargetUpdateTime period.
		if (!m_dMyCtrlPlayerData.m_tTimeUpdateAimTarget.IsTimeEnd())
			return;
		m_dMyCtrlPlayerData.m_tTimeUpdateAimTarget.ResetPeriodTime(ParamData.AimTargetUpdateTime);
		aimTarget = GetNearestTarget(AimRange);
		SetAimState(aimTarget != null ? AimTargetState.Aimed : AimTargetState.Nobody);
	}

	public void SetAimState(AimTargetState state)
	{
		aimState = state;
		if (state == AimTargetState.Nobody)
			aimTarget = null;
	}

	private GameObject GetNearestTarget(float range)
	{
		GameObject nearest = null;
		// Each accepted target narrows range to its distance, so later ones must be as close or
		// closer: targets at 20 then 12 give 12, and so do targets at 12 then 20. On equal
		// distance the later target wins; inactive targets are skipped, and an empty list gives
		// null.
		foreach (GameObject target in targets)
		{
			float d = Vector3.Distance(target.transform.position, ctrlPlayer.GetPosition());
			if (target.active && d <= range)
			{
				nearest = target;
				range = d;
			}
		}
		return nearest;
	}

	public float GetReloadTime()
	{
		return CtrlPlayer.ReloadTime;
	}

	public float GetShootWaitTime()
	{
		switch (ctrlPlayer.GetCurrentGunType())
		{
			case GunType.RightGun:
				return 0.2f;
			case GunType.DoubleGun:
				return 0.3f;
			case GunType.LongGunShotgun:
				return 0.8f;
			default:
				return 0.6f;
		}
	}

	public void MyGunShootHit(Vector3 pos, bool secondShot)
	{
		// Each shot sends 10 damage to the current aim target and nothing when none is aimed.
		if (aimTarget != null)
			aimTarget.SendMessage("BeHit", 10, SendMessageOptions.DontRequireReceiver);
	}

	public void MyKnifeHitFront(Vector3 pos)
	{
		// Front strike: only the nearest active target within 2.5 units of the character is hit,
		// for 20.
		GameObject target = GetNearestTarget(KnifeRange);
		if (target != null)
			target.SendMessage("BeHit", 20, SendMessageOptions.DontRequireReceiver);
	}

	public void MyKnifeHitRange(Vector3 pos)
	{
		// Area strike: every active target within 2.5 units of pos takes 10.
		foreach (GameObject target in targets)
		{
			if (target.active && Vector3.Distance(target.transform.position, pos) <= KnifeRange)
				target.SendMessage("BeHit", 10, SendMessageOptions.DontRequireReceiver);
		}
	}
}
