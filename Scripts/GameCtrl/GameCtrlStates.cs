using UnityEngine;

namespace GameCtrlStates
{
	// Messages that may arrive at any time.
	public class GlobalPlayerState : State<GameCtrlEntity>
	{
		/// <summary>
		/// One shared instance serves every owner, so this state must hold no per-owner data.
		/// </summary>
		public static GlobalPlayerState Instance = new GlobalPlayerState();

		public override void Enter(GameCtrlEntity owner)
		{
		}

		public override void Execute(GameCtrlEntity owner)
		{
		}

		public override void Exit(GameCtrlEntity owner)
		{
		}

		/// <summary>
		/// Returns true when the message is consumed here and false to let it go unhandled.
		/// </summary>
		public override bool OnMessage(GameCtrlEntity owner, Telegram telegram)
		{
			switch (telegram.msg)
			{
				case FSMMessageType.GameFinish_CreditSkip:
					// The credits at the end of the game were skipped or ended: back to the main menu
					owner.m_dGCEdata.m_sCurFinishState = GameFinishStates.Finished;
					owner.gameCtrl.Quit(GameScenes.ForMinYUI, SceneState.ForUI);
					return true;
			}
			return false;
		}
	}


	// The fight scene's state: the first-play tutorial steps of the map and the shop.
	public class InitialState : State<GameCtrlEntity>
	{
		/// <summary>
		/// One shared instance serves every owner; tutorial progress lives in GameDataSave, not
		/// here.
		/// </summary>
		public static InitialState Instance = new InitialState();

		public override void Enter(GameCtrlEntity owner)
		{
		}

		public override void Execute(GameCtrlEntity owner)
		{
		}

		public override void Exit(GameCtrlEntity owner)
		{
		}

		public override bool OnMessage(GameCtrlEntity owner, Telegram telegram)
		{
			switch (telegram.msg)
			{
				case FSMMessageType.ClickedMapBack:
					// The two tutorial flags can be set in either order; CheckTutorialFinished
					// closes the tutorial only once both are true.
					GameDataSave.TutorialMapFinshed = true;
					UI_Manage.GetInstance().uiCommon.uiTutorial.Hide();
					CheckTutorialFinished(owner);
					return true;

				case FSMMessageType.ClickedButtonWeapon:
					// Only the tutorial's long gun can be bought; the list scrolls to it
					owner.m_dGCEdata.m_sCurTutorialState = TutorialStates.Playing;
					MonoInstance<UI_Shop>.instance.uiEquipmentList.HideBuyForTutorial();
					return true;

				case FSMMessageType.WeaponlistKnifeReached:
					UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni("Buy this gun for free, then equip it!");
					return true;

				case FSMMessageType.ClickedButtonEquiped:
					GameDataSave.TutorialStoreFinshed = true;
					CheckTutorialFinished(owner);
					return true;
			}
			return false;
		}

		private void CheckTutorialFinished(GameCtrlEntity owner)
		{
			// Both parts must be done. Finishing only the map or only the shop leaves
			// HasPlayedTutorial unchanged.
			if (GameDataSave.TutorialMapFinshed && GameDataSave.TutorialStoreFinshed)
			{
				GameDataSave.HasPlayedTutorial = true;
				owner.m_dGCEdata.m_sCurTutorialState = TutorialStates.Finished;
				UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.FinishedAll);
			}
		}
	}
}
