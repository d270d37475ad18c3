/*
 * Sends telegrams straight to the game controller's entity during the first fight and checks the
 * tutorial flags they set.
 */
using GameCtrlStates;
using UnityEngine;
using Xunit;

public class GameCtrlEntityTests : GameTest
{
	/// <summary>
	/// Wraps the message number in a Telegram and returns the entity's handled result.
	/// </summary>
	static bool Send(int msg)
	{
		return GameCtrl.GetInstance().gameCtrlEntity.HandleMessage(new Telegram(msg));
	}

	// The entity's states take the tutorial's messages; one neither state knows is not handled.
	[Fact]
	public void TutorialMessagesFinishTheTutorial()
	{
		Fight();
		GameCtrlEntity entity = GameCtrl.GetInstance().gameCtrlEntity;
		Assert.False(Send(FSMMessageType.Mission_SmallGameWin));
		Assert.True(Send(FSMMessageType.ClickedButtonEquiped));
		Assert.True(GameDataSave.TutorialStoreFinshed);
		// Finishing the store step alone does not finish the tutorial; the map-back message does
		// that next.
		Assert.NotEqual(TutorialStates.Finished, entity.m_dGCEdata.m_sCurTutorialState);
		Assert.True(Send(FSMMessageType.ClickedMapBack));
		Assert.True(GameDataSave.HasPlayedTutorial);
		Assert.Equal(TutorialStates.Finished, entity.m_dGCEdata.m_sCurTutorialState);
		Assert.Empty(EngineHost.Errors);
	}
}
