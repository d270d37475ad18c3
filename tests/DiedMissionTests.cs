/*
 * Exercises the death and failed-mission windows in a fight. Died empties the player's blood and
 * opens the recovery window, which pauses the game (time scale 0); Failed opens the mission-failed
 * window in one of its forms. The tests then check what continuing for gems, the free and video
 * revivals, resting, retrying and giving up each cost and restore, including the scene they lead
 * to, and which ads, offers and tutorial steps come up after repeated failures.
 */
using com.cowboy.interact;
using UnityEngine;
using Xunit;

public class DiedMissionTests : GameTest
{
	/// <summary>
	/// Player data is read fresh on each use, so the tests see the game's current values.
	/// </summary>
	static MyPlayerRealtimeData P { get { return MyPlayerLoader.GetMyPlayerRealtimeData(); } }

	static void Died()
	{
		P.current_blood = 0;
		UI_Manage.GetInstance().uiPlayingUICreator.CheckBloodHints();
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_DiedRecover_Show, UIWindows.PlayingUI);
		EngineHost.Wait(0.5f);
		Assert.Equal(0, Time.timeScale);
	}

	static void Failed(MissionRelateWindows w)
	{
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MissionRelate_Show, new UIMissionRelatePara(w, UIWindows.PlayingUI));
		EngineHost.Wait(0.5f);
	}

	static string Text(string name) { return EngineHost.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void DiedPlayerContinuesForGemsOrRestsInTheBar()
	{
		Fight();
		Died();
		// Continuing costs 5 gems (20 to 15), refills blood and unpauses.
		Click("UI_DiedRecover/Continue");
		EngineHost.Wait(0.5f);
		Assert.Equal(15, GameDataSave.Gem);
		Assert.Equal(P.max_blood, P.current_blood);
		Assert.Equal(P.max_blood + "/" + P.max_blood, UI_PlayingUI.instance.labelBlood.text);
		Assert.Equal(1, Time.timeScale);
		Assert.False(IsShown("UI_DiedRecover"));
		// With 4 gems the 5-gem continue cannot be paid, so the store opens and the gems stay at
		// 4.
		GameDataSave.SaveGem(4);
		Died();
		Click("UI_DiedRecover/Continue");
		Assert.True(IsShown("UI_Store"));
		Assert.Equal(4, GameDataSave.Gem);
		Click("UI_Store/Back");
		// Resting moves the player to the Bar with 10 blood and marks the save for a revival.
		Click("UI_DiedRecover/Rest");
		EngineHost.Wait(2f);
		Assert.Equal(GameScenes.Bar, GameSceneCtrl.GetCurrentScene());
		Assert.NotNull(GameCtrl.GetInstance());
		Assert.Equal(10, P.current_blood);
		Assert.True(GameDataSave.ShouldRevival);
		Click("UI_PlayingUI/Map");
		Assert.Equal("Bar", EngineHost.Find("MapCtrl/Scene").GetComponent<UILabel>().text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void GemClothesGiveFreeRevivalsAndTheVideoRevivesToo()
	{
		// Head item 6 grants one free revival a day, shown as "x1" with no gem cost.
		P.head_ID = 6;
		Fight();
		Died();
		Assert.Equal("x1", Text("UI_DiedRecover/Continue/Free/Times"));
		Assert.False(IsShown("UI_DiedRecover/Continue/Cost"));
		Click("UI_DiedRecover/Continue");
		Assert.Equal(1, GameDataSave.FreeRevivalTimesToday);
		Died();
		Assert.True(IsShown("UI_DiedRecover/Continue/Cost"));
		// The video revival refills blood without spending gems, which stay at 20.
		Click("UI_DiedRecover/UnityAds");
		Assert.Equal(P.max_blood, P.current_blood);
		Assert.Equal(20, GameDataSave.Gem);
		// Moving the free revival's day back by one makes the save look as if it were used on an
		// earlier day.
		GameDataSave.FreeRevivalDayTime -= 1; // the next day the free revival is back
		Died();
		Assert.False(IsShown("UI_DiedRecover/Continue/Cost"));
		Click("UI_DiedRecover/Store");
		Assert.True(IsShown("UI_Shop"));
		Click("UI_Shop/Back");
		Assert.True(IsShown("UI_DiedRecover"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FailedMissionContinuesRetriesOrIsGivenUp()
	{
		Fight();
		MissionCtrl.GetInstance().AcceptMission(MissionUnlockType.Branch, 2);
		// One finished round marks the first extra objective as done and leaves the second empty.
		MissionCtrl.GetInstance().m_dMissionSpecialData.AddFinishRound(1);
		Failed(MissionRelateWindows.MissionFailed_RetryContinue);
		Assert.Equal("special_mission_finished", EngineHost.Find("UI_MissionFailed/Extra1").GetComponent<UISprite>().spriteName);
		Assert.Equal("special_mission_none", EngineHost.Find("UI_MissionFailed/Extra2").GetComponent<UISprite>().spriteName);
		Click("UI_MissionFailed/RetryContinue/Store");
		Assert.True(IsShown("UI_Shop"));
		Click("UI_Shop/Back");
		EngineHost.Wait(0.5f);
		Assert.True(IsShown("UI_MissionFailed"));
		// Continuing after the failure costs 5 gems, the same as after death.
		Click("UI_MissionFailed/RetryContinue/Continue");
		Assert.Equal(15, GameDataSave.Gem);
		Failed(MissionRelateWindows.MissionFailed_Retry);
		Assert.False(IsShown("UI_MissionFailed/RetryContinue/Continue"));
		Click("UI_MissionFailed/GiveUp");
		Click("UI_MissionGiveUp/Back");
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_MissionGiveUp"));
		Click("UI_MissionFailed/GiveUp");
		// Giving up leaves the mission and sets blood to 10 even though it was emptied just
		// before.
		P.current_blood = 0;
		Click("UI_MissionGiveUp/GiveUp");
		EngineHost.Wait(0.5f);
		Assert.False(MissionCtrl.IsInMission());
		Assert.Equal(10, P.current_blood);
		Assert.False(IsShown("UI_MissionFailed"));
		Failed(MissionRelateWindows.MissionFailed_Retry);
		P.current_blood = 0;
		// Retrying restarts in the NoviceVillage with full blood.
		Click("UI_MissionFailed/Retry/Retry");
		EngineHost.Wait(2f);
		Assert.Equal(P.max_blood, P.current_blood);
		Assert.Equal(GameScenes.NoviceVillage, GameSceneCtrl.GetCurrentScene());
		Failed(MissionRelateWindows.MissionFailed_Retry);
		Click("UI_MissionFailed/GiveUp");
		P.current_blood = 0;
		Click("UI_MissionGiveUp/Retry");
		EngineHost.Wait(2f);
		Assert.Equal(P.max_blood, P.current_blood);
		Assert.False(IsShown("UI_MissionFailed"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FailuresShowAdsOfferAndTutorials()
	{
		GameDataSave.HasPlayedTutorial = true;
		GameDataSave.SaveGold(10000);
		GameDataSave.SaveGem(100);
		// Resetting the failure counter and waiting 31 s before each failure gives a fixed series:
		// the full-screen ad on the first and fourth failures, the special offer on the second,
		// and the weapon and give-up tutorial steps on the third and fifth.
		UI_MissionFailed.MissionFailedTimesForAds = 0;
		Fight();
		UI_Tutorial tutorial = UI_Manage.GetInstance().uiCommon.uiTutorial;
		for (int i = 1; i <= 5; i++)
		{
			AndroidInteract.fullScreenSmallShowing = false;
			EngineHost.Wait(31f);
			Failed(MissionRelateWindows.MissionFailed_RetryContinue);
			Assert.Equal(i == 1 || i == 4, AndroidInteract.fullScreenSmallShowing);
			Assert.Equal(i == 2, IsShown("UI_SpecialOffer"));
			if (i == 2) Click("UI_SpecialOffer/Back");
			Assert.Equal(i == 3 ? TutorialStep.MissionFailedBuyWeapon : i == 5 ? TutorialStep.MissionFailedCloseGiveUp : TutorialStep.FinishedAll, tutorial.GetCurStep());
			// Continuing closes the window and ends any tutorial step that was showing.
			Click("UI_MissionFailed/RetryContinue/Continue");
			Assert.Equal(TutorialStep.FinishedAll, tutorial.GetCurStep());
		}
		Assert.Empty(EngineHost.Errors);
	}
}
