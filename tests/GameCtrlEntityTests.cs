using GameCtrlStates;
using UnityEngine;
using Xunit;

public class GameCtrlEntityTests : GameTest
{
	static bool Send(int msg)
	{
		GameCtrlEntity entity = GameCtrl.GetInstance().gameCtrlEntity;
		return entity.HandleMessage(new Telegram(-1, entity.ID(), msg, null));
	}

	[Fact]
	public void MapBackMarksTheTutorialAndCreditsEndTheGame()
	{
		DartTests.ToFight();
		GameCtrlEntity entity = GameCtrl.GetInstance().gameCtrlEntity;
		StateMachine<GameCtrlEntity> fsm = entity.GetFSM();
		Assert.Same(InitialState.Instance, fsm.CurrentState());
		Assert.Same(GlobalPlayerState.Instance, fsm.GlobalState());
		Click("UI_PlayingUI/Map");
		Click("BackMoneyBlood/Back");
		Assert.True(GameDataSave.TutorialMapFinshed);
		Assert.False(GameDataSave.HasPlayedTutorial);

		// The credits at the game's end, opened from play: back goes to the main menu
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Credits_Show, UIWindows.PlayingUI);
		EngineHost.Wait(1);
		Click("UI_Credits/Back");
		EngineHost.Wait(4);
		Assert.Null(GameCtrl.GetInstance());
		Assert.Equal(GameFinishStates.Finished, entity.m_dGCEdata.m_sCurFinishState);
		Assert.True(IsShown("UI_MainMenu/Start"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ShopTutorialMessagesFinishTheTutorial()
	{
		DartTests.ToFight();
		GameCtrlEntity entity = GameCtrl.GetInstance().gameCtrlEntity;
		Assert.False(Send(FSMMessageType.Mission_SmallGameWin));
		Assert.True(Send(FSMMessageType.ClickedButtonEquiped));
		Assert.True(GameDataSave.TutorialStoreFinshed);
		Assert.NotEqual(TutorialStates.Finished, entity.m_dGCEdata.m_sCurTutorialState);
		Click("UI_PlayingUI/Map");
		Click("BackMoneyBlood/Back");
		Assert.True(GameDataSave.HasPlayedTutorial);
		Assert.Equal(TutorialStates.Finished, entity.m_dGCEdata.m_sCurTutorialState);
		Assert.Empty(EngineHost.Errors);
	}
}
