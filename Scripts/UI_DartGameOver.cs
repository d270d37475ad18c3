/*
 * Shows the result of a dart game and pays it out. Show stores the UI_Dart and runs UpdateState,
 * which credits the winnings and fills the labels, before CheckMission, which records missions and
 * achievements, so the mission totals include any gold bonus added to DartCtrl.winNumber. It may
 * also queue a free-reward offer and a full-screen ad. Leave and Retry both restore time scale 1,
 * which UI_Dart set to 0 for this window, before handing control back to GameCtrl.
 */
using UnityEngine;
using System.Collections;

public class UI_DartGameOver : MonoBehaviour
{
	public UI_AnimationCtrl uiAnimationCtrl;
	
	private UI_Dart uiDart;
	public UIButton buttonLeave;
	public UIButton buttonRetry;
	public UILabel lBetNum;
	public UISprite sBetType;
	public UILabel lWinNum;
	public UISprite sWinType;
	public UILabel lTitle;
	public UILabel lDescribe;
	
	private bool buttonEnable = true;
	
	private float startTime;  
	
	/// <summary>
	/// Counts game-over windows shown since the last full-screen ad; it is static, so it is shared
	/// by every instance, and it is reset to zero when the ad is shown.
	/// </summary>
	public static int MiniGameFinishedTimesForAds = 0;
	
	
	private void Start()
	{
		UIEventListener.Get(buttonLeave.gameObject).onClick	 	= ButtonOnClicked;
		UIEventListener.Get(buttonRetry.gameObject).onClick	 	= ButtonOnClicked;
	}
	
	void Update()
	{
		// Escape closes the small full-screen ad if it is showing; this check runs outside the UI
		// manager's listener stack.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(AndroidUnityInteract.isFullScreenSmallShowing()){
				AndroidUnityInteract.hideFullScreenSmall();
			}
		}
	}
	
	public void Show(UI_Dart _uiSP, UIWindows whichCallMe)
	{
		
		
		Debug.Log("+++ UI_DartGameOver.Show()");
		uiDart	= _uiSP;
		
		gameObject.SetActiveRecursively(true);
		
		UpdateState();
		
		EnableButtons();
		
		CheckMission();
		
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
		
		if (GameSystemSetting.IsVeryBadPhone())
		{
			// && binds tighter than ||, so this reads as (server time ready and last reward day
			// differing from the server day) or fewer than 2 free rewards so far, and it is tested
			// only on phones flagged as very slow.
			if (MathfVec.ServeTimeReady() && GameDataSave.LastFreeRewardDay != MathfVec.GetServeDayTime()
				|| GameDataSave.FreeRewardTimes < 2)
				StartCoroutine(WaitingToFreeReward());
		}
		MiniGameFinishedTimesForAds++;
		
		if (MiniGameFinishedTimesForAds >= 1 && AndroidUnityInteract.CanShowFullScreen()){
			StartCoroutine(WaitingToShowAds());
		}
	}
	
	private IEnumerator WaitingToFreeReward()
	{
		startTime = Time.realtimeSinceStartup;
		// Real time is measured because the game is paused at time scale 0 here; the offer appears
		// after 1 second and only when gold is 100 or less.
		while (Time.realtimeSinceStartup - startTime < 1f)
		{
			yield return null;  
		}

		if (GameDataSave.Gold <= 100)
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_FreeReward_Show, null);
	}
	
	public void Hide(bool enforce)
	{
		if (enforce)	AnimationOutFinished();
		else			uiAnimationCtrl.Hide();
	}
	
	
	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	
	public void EnableButtons()
	{
		buttonEnable = true;
		buttonLeave.isEnabled 	= true;
		buttonRetry.isEnabled	= true;
	}
	
	
	public void DisableButtons()
	{
		buttonEnable = false;
		buttonLeave.isEnabled 	= false;
		buttonRetry.isEnabled	= false;
	}
	
	private IEnumerator WaitingToShowAds()  
	{
		startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < 0.1f)
		{
			yield return null;  
		}
		MiniGameFinishedTimesForAds = 0;
		AndroidUnityInteract.showFullScreenSmall();
	}
	
	/// <summary>
	/// Does nothing, so Escape routed here by UI_Dart neither leaves nor retries.
	/// </summary>
	public void KeyEscapeClicked()
	{
	}
	
	private void ButtonOnClicked(GameObject button)
	{
		GameCtrl.SetTimeScale(1);
		
		if (button == buttonLeave.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			
			GameCtrl.GetInstance().DartGameOverLeave();
		}
		else if (button == buttonRetry.gameObject)
		{
		    Adunion4Unity.Instance.ShowFullScreenAd("12");
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			
			Hide(false);
			// Returns to the enter window with DartUI as the caller, so Back on that window no
			// longer restores the playing screen.
			uiDart.SetCurrentWindow(DartWindows.Ready2Enter, UIWindows.DartUI);
			GameCtrl.GetInstance().DartGameOverRetry();
		}
	}
	
	
	private void CheckMission()
	{
		if (!DartCtrl.GiveUp)
		{
			DailyMissionLoader.GetDailyMissionRealtimeData().hasPlayDart++;
			UI_Manage.GetInstance().uiPlayingUICreator.CheckButtonMissionScale();
			
			// Achievement
			AchievementLoader.GetAchievementRealtimeData().play_dart_num++;
			// Finishing within two rounds counts toward the two-round achievement, e.g. round 1 or
			// 2 but not 3.
			if (DartCtrl.currentRound <= 2)
				AchievementLoader.GetAchievementRealtimeData().finish_dart_in_2_round++;
		}
		AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.dart_game_result, DartCtrl.currentRound);
		
		if (MissionCtrl.GetInstance() != null)
		{
			MissionCtrl.GetInstance().m_dMissionSpecialData.AddWinGoldNumber(DartCtrl.winNumber);
			MissionCtrl.GetInstance().m_dMissionSpecialData.AddFinishRound(DartCtrl.currentRound);
		}
		
		// User give up
		if (DartCtrl.GiveUp || GameCtrl.GetInstance() == null)
			return;
		
		// Register data
		MissionCtrl.GetInstance().m_dMissionData.DartFinishMinRound = DartCtrl.currentRound;
			
		// Inform mission entity that a darts game has finished
		MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_MissionEntity.ID()
												, FSMMessageType.Mission_SmallGameWin
												, MiniGameType.Dart);
	}
	
	
	private void UpdateState()
	{
		switch (uiDart.GetBetType())
		{
		case PriceType.Gem:
		    sBetType.spriteName = MyString.CommonGemName;
		    sWinType.spriteName = MyString.CommonGemName;
		    break;
		case PriceType.Gold:
		    sBetType.spriteName = MyString.CommonGoldName;
		    sWinType.spriteName = MyString.CommonGoldName;
		    break;
		}
		
		// The payout currency is read from the dart creator, while the sprites above use UI_Dart's
		// bet type.
		switch (UI_Manage.GetInstance().uiDartCreator.GetBetType())
		{
		case PriceType.Gold:
			// Check add ability	
			if (GameCtrl.GetInstance() != null)
			{
				float add = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold;
			    // GetMoreGold adds a fraction of the win, truncated: 0.2 on 300 adds 60 for 360,
			    // and 0.15 on 250 adds 37 for 287.
			    if (add > float.Epsilon)
			    {
				    DartCtrl.winNumber += (int)(add * DartCtrl.winNumber);
			    }
			}
		    GameDataSave.AddGold(DartCtrl.winNumber);
		    break;
		case PriceType.Gem:
		    GameDataSave.AddGem(DartCtrl.winNumber);
		    break;
		}
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		
		lBetNum.text = DartCtrl.betNumber.ToString();
		lWinNum.text = DartCtrl.winNumber.ToString();
		
		// play sound
		if (DartCtrl.winNumber >= DartCtrl.betNumber)
		{
			AudioController.GetInstance().PlaySound(AudioName.win);
		}
		else
		{
			AudioController.GetInstance().PlaySound(AudioName.lose);
		}
		
		if (DartCtrl.GiveUp)
		{
		    lTitle.text = "GAME OVER";
		    lDescribe.text = "You give up game! Here's you prize!";
		}
		else if (!DartCtrl.IsDoublePlayer())
		{
		    lTitle.text = "DARTS";
		    lDescribe.text = "You finished in " + DartCtrl.currentRound.ToString() + " rounds! Here's your prize!";
		}
		else
		{
			// In two-player games the red finish state names 1P and the blue one names 2P; any
			// other state falls back to the plain text.
			switch (DartCtrl.currentScoreState)
			{
			case DartScoreState.red_Game_Finish:
			    lTitle.text = "1P WIN";
			    lDescribe.text = "1P finished in " + DartCtrl.currentRound.ToString() + " rounds! Here's your prize!";
				break;
			case DartScoreState.blue_Game_Finish:
			    lTitle.text = "2P WIN";
			    lDescribe.text = "2P finished in " + DartCtrl.currentRound.ToString() + " rounds! Here's your prize!";
				break;
			default:
			    lTitle.text = "DARTS";
			    lDescribe.text = "You finished in " + DartCtrl.currentRound.ToString() + " rounds! Here's your prize!";
				break;
			}
		}
	}
}
