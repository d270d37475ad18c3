/*
 * Per-mission progress lives here, together with the mission entity's handling of a time-up
 * message. AcceptMission records in GameDataSave whether a main or a branch mission was taken and
 * its id. It then replaces the progress objects with fresh ones and marks a mission as running.
 * The static inMission flag survives scene reloads, such as the one RetryMission starts, but the
 * instance does not, so IsInMission needs both. A failure, from time running out or otherwise,
 * builds the mission window's parameters from the saved type and id. CheckSpecialFinished compares
 * the mini-game round counters with a mission's special-goal parameter.
 */
using UnityEngine;

// What the mini-games added during the current mission (for its special goals).
public class MissionSpecialData
{
	public int dartRounds = 0;
	public int twentyOneRounds = 0;

	// The special goals here count rounds, not the gold won.
	public void AddWinGoldNumber(int n)
	{
	}

	/// <summary>
	/// Rounds are counted as dart rounds unless isDart is false, in which case they are twenty-one
	/// rounds.
	/// </summary>
	public void AddFinishRound(int rounds, bool isDart = true)
	{
		if (isDart)		dartRounds += rounds;
		else			twentyOneRounds += rounds;
	}
}


// The current mission's progress.
public class MissionData
{
	public int DartFinishMinRound = 0;
	public bool KillAllPeople = false;
}


// The mission entity: GameCtrl.m_MissionEntity.
public class MissionEntity : BaseEntity
{
	public override bool HandleMessage(Telegram msg)
	{
		switch (msg.msg)
		{
			case FSMMessageType.Mission_TimeFinished:
				if (MissionCtrl.IsInMission())
				{
					MissionCtrl.GetInstance().ShowMissionFailed(MissionRelateWindows.MissionFailed_Retry);
				}
				// The time-up message is consumed even when no mission is running. Every other
				// message is left unhandled.
				return true;
		}
		return false;
	}
}


public class MissionCtrl : MonoBehaviour
{
	[HideInInspector]
	public MissionSpecialData m_dMissionSpecialData = new MissionSpecialData();
	[HideInInspector]
	public MissionData m_dMissionData = new MissionData();

	// A mission lasts across the reloads of a retry
	private static bool inMission = false;

	private static MissionCtrl instance;


	public static MissionCtrl GetInstance()
	{
		return instance;
	}

	public static bool IsInMission()
	{
		// A mission flag without a live MissionCtrl, such as during a scene load, counts as not in
		// a mission.
		return instance != null && inMission;
	}


	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}


	public void AcceptMission(MissionUnlockType type, int id)
	{
		// Only one of the two saved ids is written. ReceivedCurMissionMain tells ShowMissionFailed
		// which id to report.
		GameDataSave.ReceivedCurMissionMain = (type == MissionUnlockType.Main);
		if (type == MissionUnlockType.Main)		GameDataSave.MissionMainID = id;
		else									GameDataSave.MissionBranchID = id;
		InitNextMission();
		inMission = true;
	}

	// MissionFailed_Retry when the time is up, MissionFailed_RetryContinue when the player died
	public void ShowMissionFailed(MissionRelateWindows window)
	{
		UIMissionRelatePara para = new UIMissionRelatePara(window, UIWindows.PlayingUI);
		if (GameDataSave.ReceivedCurMissionMain)
		{
			para.missionType = MissionUnlockType.Main;
			para.missionID = GameDataSave.MissionMainID;
		}
		else
		{
			para.missionType = MissionUnlockType.Branch;
			para.missionID = GameDataSave.MissionBranchID;
		}
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MissionRelate_Show, para);
	}

	// Starts the mission again: full blood, the fight scene reloaded
	public void RetryMission()
	{
		MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
		// Blood is refilled before the reload, so the retried mission starts at full blood. For
		// example, 100 base plus clothes hp of 10, 20 and 5 gives 135.
		player.current_blood = player.max_blood;
		GameCtrl.GetInstance().Quit(GameSceneCtrl.GetCurrentScene(), SceneState.ForFighting);
	}

	public void MissionFailedClear()
	{
		inMission = false;
	}

	public void InitNextMission()
	{
		// New instances are created, so every counter starts again at zero.
		m_dMissionSpecialData = new MissionSpecialData();
		m_dMissionData = new MissionData();
	}

	public bool IsInMissionKillAllPeople()
	{
		return IsInMission() && m_dMissionData.KillAllPeople;
	}

	public bool CheckSpecialFinished(MissionSpecialType type, int para, bool onlyCheck)
	{
		switch (type)
		{
			case MissionSpecialType.Dart:
				// The goal is met once at least para rounds have been counted. For example, para 3
				// with 3 dart rounds returns true.
				return m_dMissionSpecialData.dartRounds >= para;
			case MissionSpecialType.TwentyOne:
				return m_dMissionSpecialData.twentyOneRounds >= para;
		}
		// Any special type other than Dart and TwentyOne always reads as not finished.
		return false;
	}
}
