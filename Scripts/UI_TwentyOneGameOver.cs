/*
 * Result screen of a blackjack round. On Show it credits TwentyOneCtrl.WinNumber to the balance,
 * fills in the bet and win labels and plays a win or lose sound. It also updates daily mission,
 * achievement and mission counters and picks the title and text from the round result. While open
 * it holds an escape handler, and it may offer a free reward on very weak phones or show a full
 * screen ad after several rounds. Leave hands control back to the game controller; Retry hides the
 * screen and sends the retry message to the player controller.
 */
using UnityEngine;
using System.Collections;

public class UI_TwentyOneGameOver : MonoBehaviour
{
	public UI_AnimationCtrl uiAnimationCtrl = null;

	private UI_TwentyOnePlaying uiPlaying = null;
	
	public UIButton buttonLeave;
	public UIButton buttonRetry;
	
	public UILabel lBetNum = null;
	public UISprite sBetType = null;
	public UILabel lWinNum = null;
	public UISprite sWinType = null;

	public UISprite sTitle = null;
	public UILabel lDescribe = null;


	private float startTime = 0;


	/// <summary>
	/// Being static, the count carries across rounds and instances; it is reset only when the ad
	/// coroutine fires.
	/// </summary>
	public static int TwentyOnFinishedTimesForAds = 0;


	private bool buttonEnable = true;
	private void Start()
	{
		UIEventListener.Get(buttonLeave.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonRetry.gameObject).onClick = ButtonOnClicked;
	}

	public void Show(UI_TwentyOnePlaying _uiSP)
	{
		uiPlaying = _uiSP;
		
		gameObject.SetActiveRecursively(true);
		
		UpdateState();
		
		EnableButtons();

		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);

		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);

		if (GameSystemSetting.IsVeryBadPhone())
		{
			// The offer is considered only on very weak phones, and then when the server day
			// differs from the last reward day or fewer than 2 free rewards have been taken.
			if ((MathfVec.ServeTimeReady() && GameDataSave.LastFreeRewardDay != MathfVec.GetServeDayTime())
				|| GameDataSave.FreeRewardTimes < 2)
			{
				StartCoroutine(WaitingToFreeReward());
			}
		}

		// Every shown result is counted. Once the count is 4 or more and a full screen ad can
		// show, the coroutine shows it and sets the count back to zero.
		TwentyOnFinishedTimesForAds++;
		if (TwentyOnFinishedTimesForAds >= 4 && AndroidUnityInteract.CanShowFullScreen())
		{
			StartCoroutine(WaitingToShowAds());
		}
	}

	private IEnumerator WaitingToFreeReward()
	{
		startTime = Time.realtimeSinceStartup;
		
		// Waiting on realtimeSinceStartup keeps the one second delay running even when the time
		// scale is zero.
		while (Time.realtimeSinceStartup - startTime < 1)
		{
			yield return null;
		}
		
		// Gold is read after the delay, so the offer appears only if the balance is still 100 or
		// less at that point.
		if (GameDataSave.Gold <= 100)
		{
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_FreeReward_Show, null);
		}
	}

	private IEnumerator WaitingToShowAds()
	{
		startTime = Time.realtimeSinceStartup;
		
		while (Time.realtimeSinceStartup - startTime < 0.1f)
		{
			yield return null;
		}

		TwentyOnFinishedTimesForAds = 0;

		AndroidUnityInteract.showFullScreenSmall();
	}


	public void KeyEscapeClicked()
	{
		if (AndroidUnityInteract.isFullScreenSmallShowing())
		{
			AndroidUnityInteract.hideFullScreenSmall();
		}
	}
	
	public void Hide(bool enforce)
	{
		// The escape handler is removed before the out animation starts, so escape stops reaching
		// this screen at once.
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

		if (enforce)
		{ 
			AnimationOutFinished();
		}
		else
		{
			uiAnimationCtrl.Hide(false);
		}
	}

	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons()
	{
		buttonEnable = true;
		buttonLeave.isEnabled = true;
		buttonRetry.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonEnable = false;
		buttonLeave.isEnabled = false;
		buttonRetry.isEnabled = false;
	}
	
	private void ButtonOnClicked(GameObject button)
	{
		// Every click sets the time scale back to 1 before acting on the button.
		GameCtrl.SetTimeScale(1);

		if (button == buttonLeave.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			
			GameCtrl.GetInstance().TwentyOneGameOverLeave();
		}
		else if (button == buttonRetry.gameObject)
		{
			Adunion4Unity.Instance.ShowFullScreenAd("12");
			
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			Hide(false);

			MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(),
			                                       FSMMessageType.MyCtrl_TwentyOneRetry);
		}
	}


	private void UpdateState()
	{
		// The payout currency comes from the bet screen creator, while the icons below use
		// uiPlaying's bet type.
		switch (UI_Manage.GetInstance().uiTwentyOneCreator.GetBetType())
		{
			case PriceType.Gold:
			{
				if (GameCtrl.GetInstance() != null)
				{
					float add = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold;

					// GetMoreGold is applied as a fraction of the win added on top; e.g. 0.2 on a
					// win of 200 adds 40, giving 240. Because WinNumber itself changes, the label,
					// the sound check and the mission gold count all see the boosted value.
					if (add > float.Epsilon)
					{
						TwentyOneCtrl.WinNumber += (int)(add * TwentyOneCtrl.WinNumber);
					}
				}
				GameDataSave.AddGold(TwentyOneCtrl.WinNumber);
			}
				break;
			case PriceType.Gem:
				GameDataSave.AddGem(TwentyOneCtrl.WinNumber);
				break;
		}

		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();


		switch (uiPlaying.GetBetType())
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
		lBetNum.text = TwentyOneCtrl.BetNumber.ToString();
		lWinNum.text = TwentyOneCtrl.WinNumber.ToString();

		// The win sound plays whenever the payout is at least the stake.
		if (TwentyOneCtrl.WinNumber >= TwentyOneCtrl.BetNumber)
		{
			AudioController.GetInstance().PlaySound(AudioName.win);
		}
		else
		{
			AudioController.GetInstance().PlaySound(AudioName.lose);
		}


		++DailyMissionLoader.GetDailyMissionRealtimeData().hasPlayBlackjack;
		UI_Manage.GetInstance().uiPlayingUICreator.CheckButtonMissionScale();


		++AchievementLoader.GetAchievementRealtimeData().play_blackjack_num;
		
		// Only the PlayerWin result counts toward this achievement; PlayerBlackJack and DealerBust
		// do not.
		if (TwentyOneCtrl.GetTwentyOneVSresult() == TwentyOneVSresult.PlayerWin)
		{
			++AchievementLoader.GetAchievementRealtimeData().get_blackjack_num;
		}


		if(MissionCtrl.GetInstance() != null)
		{
			MissionCtrl.GetInstance().m_dMissionSpecialData.AddWinGoldNumber(TwentyOneCtrl.WinNumber);

			MissionCtrl.GetInstance().m_dMissionSpecialData.AddFinishRound(1, false);
		}
		

		// Results fall into four groups: three winning results, three losing ones, insured dealer
		// blackjack and a push. Only the winning group notifies the mission entity.
		switch (TwentyOneCtrl.GetTwentyOneVSresult())
		{
			case TwentyOneVSresult.PlayerBlackJack:
			case TwentyOneVSresult.DealerBust:
			case TwentyOneVSresult.PlayerWin:
			{
				if (GameCtrl.GetInstance() != null)
				{
					MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_MissionEntity.ID(),
					                                       FSMMessageType.Mission_SmallGameWin, MiniGameType.TwentyOne);
				}

				sTitle.spriteName = "UI_YouWin";
				sTitle.MakePixelPerfect();
				
				lDescribe.text = "Well played, cowboy, here's your prize!";

				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_win);
			}
				break;
			case TwentyOneVSresult.DealerBlackJack_NoIns:
			case TwentyOneVSresult.PlayerBust:
			case TwentyOneVSresult.DealerWin:
			{
				sTitle.spriteName = "UI_YouLose";
				sTitle.MakePixelPerfect();
				
				lDescribe.text = "It's just a little lose! Come try again!";

				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_lose);
			}
				break;
			case TwentyOneVSresult.DealerBlackJack_BuyedIns:
			{
				sTitle.spriteName = "UI_Insuranced";
				sTitle.MakePixelPerfect();
				
				lDescribe.text = "Phew! That's some bad luck, try again!";

				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_insurance);
			}
				break;
			case TwentyOneVSresult.NoBodyWin:
			{
				sTitle.spriteName = "UI_YouPush";
				sTitle.MakePixelPerfect();
				
				lDescribe.text = "Nobody wins, try again!";

				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_push);
			}
				break;
		}
	}
}
