/*
 * Lets game objects act as message-driven state machines. Each BaseEntity takes the next number
 * from a static counter as its ID and registers itself with the singleton MessageDispatcher, which
 * delivers an integer message at once by looking the receiver up by ID. StateMachine<T> keeps an
 * owner with a current and a global state: Update runs the global state then the current one,
 * ChangeState exits the old state before entering the new one, and HandleMessage tries the current
 * state before the global one. FSMMessageType lists the message numbers.
 */
using System.Collections.Generic;

public abstract class BaseEntity
{
	/// <summary>
	/// Starting at 1 means 0 and -1 never name an entity; numbers are never reused within a run.
	/// </summary>
	private static int nextID = 1;
	private int m_ID;

	protected BaseEntity()
	{
		m_ID = nextID++;
		// Registration runs in the base constructor, before a subclass constructor body, so the
		// entity is findable by ID from that point on.
		MessageDispatcher.Instance.RegisterEntity(this);
	}

	public int ID()
	{
		return m_ID;
	}

	public abstract bool HandleMessage(Telegram msg);
}

public class Telegram
{
	public int msg;

	public Telegram(int _msg)
	{
		msg = _msg;
	}
}

public abstract class State<T>
{
	public abstract void Enter(T owner);
	public abstract void Execute(T owner);
	public abstract void Exit(T owner);
	public abstract bool OnMessage(T owner, Telegram telegram);
}

public class StateMachine<T>
{
	private T m_pOwner;
	private State<T> m_pCurrentState;
	private State<T> m_pGlobalState;

	public StateMachine(T owner)
	{
		m_pOwner = owner;
	}

	/// <summary>
	/// Both setters only assign: neither calls Enter or Exit, unlike ChangeState.
	/// </summary>
	public void SetCurrentState(State<T> s) { m_pCurrentState = s; }
	public void SetGlobalState(State<T> s) { m_pGlobalState = s; }

	public void Update()
	{
		if (m_pGlobalState != null)
			m_pGlobalState.Execute(m_pOwner);
		if (m_pCurrentState != null)
			m_pCurrentState.Execute(m_pOwner);
	}

	public void ChangeState(State<T> newState)
	{
		if (m_pCurrentState != null)
			m_pCurrentState.Exit(m_pOwner);
		m_pCurrentState = newState;
		// newState must not be null: Enter is called on it unconditionally, after the old state
		// has already exited.
		m_pCurrentState.Enter(m_pOwner);
	}

	public bool HandleMessage(Telegram msg)
	{
		// The global state sees a message only when there is no current state or the current state
		// returns false.
		if (m_pCurrentState != null && m_pCurrentState.OnMessage(m_pOwner, msg))
			return true;
		return m_pGlobalState != null && m_pGlobalState.OnMessage(m_pOwner, msg);
	}
}

public class MessageDispatcher
{
	private static MessageDispatcher instance;
	public static MessageDispatcher Instance
	{
		get
		{
			if (instance == null)
				instance = new MessageDispatcher();
			return instance;
		}
	}

	private Dictionary<int, BaseEntity> entityMap = new Dictionary<int, BaseEntity>();

	public void RegisterEntity(BaseEntity entity)
	{
		// Assigning through the indexer replaces an entry with the same ID instead of throwing.
		entityMap[entity.ID()] = entity;
	}

	public BaseEntity GetEntityFromID(int id)
	{
		BaseEntity entity;
		// An unknown id leaves entity null, which DispatchMsg turns into a log line and a dropped
		// message.
		entityMap.TryGetValue(id, out entity);
		return entity;
	}

	// Delivered at once; sender -1 is the UI.
	public void DispatchMsg(int sender, int receiver, int msg, object extraInfo = null)
	{
		BaseEntity entity = GetEntityFromID(receiver);
		if (entity == null)
		{
			UnityEngine.Debug.Log("+++ MessageDispatcher: no entity " + receiver + " for message " + msg);
			return;
		}
		entity.HandleMessage(new Telegram(msg));
	}
}

public class FSMMessageType
{
	/// <summary>
	/// Compared against Telegram.msg as plain ints, so each message needs its own value.
	/// </summary>
	public const int NULL = 0;
	public const int GameFinish_CreditSkip = 1;
	public const int ClickedMapBack = 2;
	public const int ClickedButtonEquiped = 3;
	public const int ClickedButtonWeapon = 4;
	public const int WeaponlistKnifeReached = 5;
	public const int Mission_SmallGameWin = 6;
	public const int Mission_TimeFinished = 7;
	public const int MyCtrl_RecoverSuccess = 8;
	public const int MyCtrl_TwentyOneFinishBet = 9;
	public const int MyCtrl_TwentyOneRetry = 10;
	public const int MyCtrl_TwentyOneInsuranceYes = 11;
	public const int MyCtrl_TwentyOneInsuranceNo = 12;
	public const int GetOnHorse = 13;
	public const int GetOffHorse = 14;
	public const int MyCtrl_RunWithoutHorse = 15;
	public const int MyCtrl_RunWithHorse = 16;
	public const int MyCtrl_ShootWithHorse = 17;
	public const int MyCtrl_KnifeAttack = 18;
	public const int MyCtrl_ChangedWeapon = 19;
}

public class CommonMoveStates
{
	public enum MoveType { Idle, RockCtrl }
}

namespace GameCtrlStates
{
	public enum ReplayMissionStates { Null, Showing, Replaying }
	public enum SPstates { Null, Ready, Shooting, Finished }
	public enum QDstates { Null, Ready, Drawing, Finished }
	public enum HRstates { Null, Ready, Riding, Finished }
	public enum Dartstates { Null, Enter, Playing, GameOver }
	public enum TwentyOnestates { Null, Enter, Playing, GameOver }
	public enum TutorialStates { Null, Playing, Finished }
	public enum GameFinishStates { Null, Credits, Finished }
}
