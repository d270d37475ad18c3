/*
 * Keeps the game-control data in one object and wraps it in an entity that a state machine drives.
 * The constructor creates the machine with this entity as owner, a global state and an initial
 * state. MyUpdate ticks the machine and HandleMessage forwards telegrams to it, so states share
 * timers and per-mode sub-states through m_dGCEdata.
 */
using UnityEngine;

public class GameCtrlEntityData
{
	/// <summary>
	/// The data constructor does not set this; GameCtrlEntity's constructor does right after
	/// creating the data.
	/// </summary>
	public StateMachine<GameCtrlEntity> m_pStateMachine;

	/// <summary>
	/// The constructor creates all four timers, so states can use them without null checks; two
	/// share one type so two timings can run side by side.
	/// </summary>
	public FlexibleTimeRegulator m_tTimeRegulator;
	public FlexibleTimeRegulator m_tTimeRegulator2;
	public FlexibleRealTimeRegulator m_tRealTimeRegulator;
	public FlexibleTimeRegulatorFirstTime m_tTimeFirstRegulator;

	public Vector3 Destination;

	public bool SaveFlurryBulletFirstShoot	= false;

	/// <summary>
	/// Each mode has its own current sub-state field and enum, so changing one mode's flow leaves
	/// the others alone.
	/// </summary>
	public GameCtrlStates.ReplayMissionStates m_sCurReplayState;

	public GameCtrlStates.SPstates m_sCurSpState;
	public GameCtrlStates.QDstates m_sCurQdState;
	public GameCtrlStates.HRstates m_sCurHrState;
	public GameCtrlStates.Dartstates m_sCurDartState;
	public GameCtrlStates.TwentyOnestates m_sCurToState;
	public GameCtrlStates.TutorialStates m_sCurTutorialState;
	public GameCtrlStates.GameFinishStates m_sCurFinishState;

	public bool tutorialHasPressHorseSprint = false;
	public bool tutorialHasShowHorseSprint = false;

	public GameCtrlEntityData()
	{
		m_tTimeRegulator = new FlexibleTimeRegulator();
		m_tTimeRegulator2 = new FlexibleTimeRegulator();
		m_tRealTimeRegulator = new FlexibleRealTimeRegulator();
		m_tTimeFirstRegulator = new FlexibleTimeRegulatorFirstTime();
	}
}

public class GameCtrlEntity : BaseEntity
{
	public GameCtrlEntityData m_dGCEdata;	// GameCtrlEntity数据
	public GameCtrl gameCtrl;				// GameCtrlEntity对应的游戏主控制实体

	public GameCtrlEntity(GameCtrl _gameCtrl)
	{
		m_dGCEdata = new GameCtrlEntityData();
        // gameCtrl is set before the state machine is created and given its states.
        gameCtrl = _gameCtrl;
		m_dGCEdata.m_pStateMachine = new StateMachine<GameCtrlEntity>(this);
		m_dGCEdata.m_pStateMachine.SetGlobalState(GameCtrlStates.GlobalPlayerState.Instance);
		m_dGCEdata.m_pStateMachine.SetCurrentState(GameCtrlStates.InitialState.Instance);
	}

	public void MyUpdate()
	{
		// HandleMessage and GetFSM use the same field without this check.
		if (m_dGCEdata.m_pStateMachine != null)
		{
			m_dGCEdata.m_pStateMachine.Update();
		}
	}

	public override bool HandleMessage(Telegram msg)
	{
		return m_dGCEdata.m_pStateMachine.HandleMessage(msg);
	}

	public StateMachine<GameCtrlEntity> GetFSM()
	{
		return m_dGCEdata.m_pStateMachine;
	}
}
