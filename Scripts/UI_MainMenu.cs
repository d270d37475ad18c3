/*
 * Runs the main menu screen. Start routes every menu button to one click handler. On the first
 * load in a process, Update runs a small state machine: it waits for the fake loading screen,
 * shows a full-screen ad, then opens either the seven-day bonus or the special offer. Show
 * refreshes the special-offer button and the indicator dots before fading in and registering the
 * escape handler, and Hide unregisters it. Static flags outlive menu instances, so this startup
 * sequence happens at most once per process.
 */
using UnityEngine;
using System.Collections;


public class UI_MainMenu:MonoInstance<UI_MainMenu>,UIBase
{
	
	
	public UI_AnimationCtrl	uiAnimationCtrl;
	public UI_LogoScroll	uiLogoScroll;
	
	public UIButton	   		buttonSetting;
	public UIButton	   		buttonDailyBonus;
	public UIButton			buttonSpecialOffer;
	public UIButton	   		buttonStart;
	public UIButton	   		buttonMoreGame;
	public UIButton	   		buttonAchievement;
	public UIButton	   		buttonStore;
	
	public GameObject		MoregamePoint; 
	public GameObject		AchievementPoint; 
	public GameObject		SevenBonusPoint; 
	
	
	/// <summary>
	/// Static so they survive the menu being destroyed and recreated; each is cleared after its
	/// first use.
	/// </summary>
	private static bool		ShouldShowBigAds = true;
	private static bool		ShouldShowDailyBonues = true;
	private static bool		FirstLoadingGame = true;
	/// <summary>
	/// Starts as Null; Start switches it to ShowingFakeLoading only on the first load of the
	/// process.
	/// </summary>
	private MainMenuStates	curState = MainMenuStates.Null;
	/// <summary>
	/// In the ShowingFullScreen state this is reset to a 0.4 period, and the ad is polled each time
	/// it runs out.
	/// </summary>
	private FlexibleRealTimeRegulator m_tTimeRegulator = new FlexibleRealTimeRegulator();
	/// <summary>
	/// Starting at -1 lets the first click through the 0.1 debounce in ButtonOnClicked.
	/// </summary>
	private float			LastButtonClickedTime = -1;
	
	private bool hasSetScale = false;
	public GameObject		objectButtoNStart;
	
	/// <summary>
	/// Update does nothing in ShowingSevenDaily and ShowingSpecialOffer, so once reached the state
	/// machine stays there.
	/// </summary>
	enum MainMenuStates
	{
		ShowingFakeLoading,
		Null,
		ShowingFullScreen,
		ShowingSevenDaily,
		ShowingSpecialOffer,
	}
	
	public enum UIMianMenuTutorialStep
	{
		Setp_ClickStart,
		Finish,
	}
	
	// Use this for initialization
	void Start () 
	{
		// All buttons share ButtonOnClicked, which tells them apart by comparing the clicked
		// GameObject.
		UIEventListener.Get(this.buttonSetting.gameObject).onClick 			= this.ButtonOnClicked;
		UIEventListener.Get(this.buttonDailyBonus.gameObject).onClick 		= this.ButtonOnClicked;
		UIEventListener.Get(this.buttonSpecialOffer.gameObject).onClick 	= this.ButtonOnClicked;
		UIEventListener.Get(this.buttonStart.gameObject).onClick 			= this.ButtonOnClicked;
		UIEventListener.Get(this.buttonMoreGame.gameObject).onClick 		= this.ButtonOnClicked;
		UIEventListener.Get(this.buttonAchievement.gameObject).onClick 		= this.ButtonOnClicked;
		UIEventListener.Get(this.buttonStore.gameObject).onClick 			= this.ButtonOnClicked;
		if(!GameDataSave.HasPlayedTutorial)
		{
			this.SetTutorialStep(UIMianMenuTutorialStep.Setp_ClickStart);
			AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.guide_1_enter_game ,1);
		}
		this.curState = MainMenuStates.Null;
		// Later menu instances in the same process start in Null and skip the fake loading, ad and
		// popup sequence.
		if(FirstLoadingGame)
		{
			this.curState = MainMenuStates.ShowingFakeLoading;
		}
		FirstLoadingGame = false;
		
		// Requests server time early so that CanRewardDailyBonus and the daily bonus button can
		// succeed later.
		if(!MathfVec.ServeTimeReady())
		{
			AndroidUnityInteract.ResetServeTime();
		}
	}
	
	
	
	void Update()
	{
		switch(this.curState)
		{
		case MainMenuStates.ShowingFakeLoading:
			// Returns every frame until the run time reported by AndroidUnityInteract reaches 5.
			if( AndroidUnityInteract.GetCurrentRunTime() < 5)
				return;
			AudioController.GetInstance().PlaySound(AudioName.music_main,1);
			StartCoroutine(CloseFakingLoading());
			this.curState = MainMenuStates.Null;
			// Players who have not finished the tutorial still see the ad, but the state stays
			// Null, so no bonus or offer popup follows.
			if(ShouldShowBigAds)
			{
				AndroidUnityInteract.showFullScreenSmall();
				if(GameDataSave.HasPlayedTutorial)
				{
					this.curState = MainMenuStates.ShowingFullScreen;
					this.m_tTimeRegulator.ResetPeriodTime(0.4f);
				}
				ShouldShowBigAds = false;
				break;
			}
			else
			{
				break;
			}
			
		case MainMenuStates.Null:
			break;
		case MainMenuStates.ShowingFullScreen:
			// While the ad is still up, the regulator is re-armed; once it is gone, at most one
			// popup opens. The daily bonus wins over the special offer, and the offer opens only
			// if LTO_ShowDay is not today's local day.
			if(m_tTimeRegulator.IsTimeEnd())
			{
				if(AndroidUnityInteract.isFullScreenSmallShowing()== true)
				{
				 	
				 	m_tTimeRegulator.ReEnableRegulator();
				 	break;	
				}
				else
				{
					if(ShouldShowDailyBonues && CanRewardDailyBonus())
					{
						UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SevenDaily_Show,UIWindows.MainMenu);
						this.curState = MainMenuStates.ShowingSevenDaily;
					}
					else if(ShouldShowDailyBonues && GameDataSave.LTO_ShowDay != MathfVec.GetNativeDayTime()
						&& CheckSpecialOffer())
					{
						GameDataSave.LTO_ShowDay = MathfVec.GetNativeDayTime();
						AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.LTO_show,1);
						UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SpecialOffer_Show,UIWindows.MainMenu);
						this.curState = MainMenuStates.ShowingSpecialOffer;
					}
					// Cleared whether or not a popup opened, so later ticks in this state open
					// nothing.
					ShouldShowDailyBonues = false;
					return;
				}
			}
			
			break;
		case MainMenuStates.ShowingSevenDaily:
			break;
		
		case MainMenuStates.ShowingSpecialOffer:
			break;
		}
	}
	
	/// <summary>
	/// The daily bonus uses the server day, while the special offer uses the native day. Without
	/// server time this returns false, so no bonus is offered.
	/// </summary>
	private bool CanRewardDailyBonus()
	{
		if(!MathfVec.ServeTimeReady())
			return false;
		return GameDataSave.DailuBonusRewardDay !=  MathfVec.GetServeDayTime();
	}
	
	//UI_Animation UIBase implementation//////////////////////////////////////////////////////////////////
	public void	Show(object param)		
	{
		// The scale is forced to one only on the first Show, so later scale changes are kept.
		if(!hasSetScale)
		{
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}
		
		gameObject.SetActiveRecursively(true);
		
		// This must follow the activation above, because CheckSpecialOffer returns early while the
		// object is inactive.
		this.CheckSpecialOffer();
		this.CheckMoreGames();
		this.UpdateAchievementPoint();
		this.UpdateSevenBonusPoint();
		
		// AnimationOutFinished ends the tutorial highlight and deactivates the menu;
		// UI_MainMenu_Creator.Hide also calls it directly before destroying the UI.
		uiAnimationCtrl.Show(UIAnimationType.Alpha,null,AnimationOutFinished);
		uiLogoScroll.ResetScrolling();
		this.EnableButtons();
		// Hide pops this same delegate, so each Show must be paired with a Hide.
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
	}
	public void	Hide(object param)
	{
		this.DisableButtons();
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		uiAnimationCtrl.Hide(false);
	}
	public void AnimationOutFinished()
	{
		if(!GameDataSave.HasPlayedTutorial)
		{
			this.SetTutorialStep(UIMianMenuTutorialStep.Finish);
		}
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons()
	{
		this.buttonSetting.isEnabled = true;
		this.buttonDailyBonus.isEnabled = true;
		this.buttonSpecialOffer.isEnabled = true;
		this.buttonStart.isEnabled = true;
		this.buttonMoreGame.isEnabled = true;
		this.buttonAchievement.isEnabled = true;
		this.buttonStore.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		this.buttonSetting.isEnabled = false;
		this.buttonDailyBonus.isEnabled = false;
		this.buttonSpecialOffer.isEnabled = false;
		this.buttonStart.isEnabled = false;
		this.buttonMoreGame.isEnabled = false;
		this.buttonAchievement.isEnabled = false;
		this.buttonStore.isEnabled = false;
	}
	
	public void KeyEscapeClicked()
	{
		if(this.gameObject.active)
		{
			// During the fake loading, or while the small full-screen ad is up, escape hides the
			// ad instead of opening the exit dialog.
			if((!AndroidUnityInteract.isFullScreenSmallShowing()) && this.curState != MainMenuStates.ShowingFakeLoading)
			{
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Exit_Show,UIWindows.MainMenu);
			}
			else
			{
				AndroidUnityInteract.hideFullScreenSmall();
			}
		}
	}
	
	private void ButtonOnClicked(GameObject button)
	{
		// Example of the 0.1 second debounce: if the last accepted click was at 10.00, a click at
		// 10.05 is dropped and one at 10.12 is accepted.
		if(Time.realtimeSinceStartup - LastButtonClickedTime < 0.1f)
		{
			return;
		}
		
		LastButtonClickedTime = Time.realtimeSinceStartup;
		
		if(button == this.buttonSetting.gameObject)
		{
			Adunion4Unity.Instance.HiddenVideoIcon();
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Setting_Show,UIWindows.MainMenu);
			
		}
		else if(button == this.buttonDailyBonus.gameObject)
		{
			Adunion4Unity.Instance.HiddenVideoIcon();
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			// Without server time the bonus window is not opened; a server time request is sent
			// and a network hint shows for 2.5.
			if (MathfVec.ServeTimeReady())
			{
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SevenDaily_Show,UIWindows.MainMenu);
			}
			else
			{
				AndroidUnityInteract.ResetServeTime();
				UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.NeedNetwork,2.5f);
			}
		}
		else
		{
			Adunion4Unity.Instance.HiddenVideoIcon();
			if(button == this.buttonSpecialOffer.gameObject)
			{
				AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.LTO_show,1);
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SpecialOffer_Show,UIWindows.MainMenu);
			}
			else if(button == this.buttonStart.gameObject)
			{
				// Start and Store clear IsMainMenu; OnEnable sets it back to true the next time
				// the menu is enabled.
				Adunion4Unity.IsMainMenu = false;
				Adunion4Unity.Instance.HiddenVideoIcon();
				this.ButtonStartClicked();
			}
			else if(button == this.buttonMoreGame.gameObject)
			{
				Debug.Log("demobreak");
				Adunion4Unity.Instance.showMainMenuIcon();
			}
			else if(button == this.buttonAchievement.gameObject)
			{
				Adunion4Unity.Instance.HiddenVideoIcon();
				AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Achievement_Show,UIWindows.MainMenu);
			}
			else if(button == this.buttonStore.gameObject)
			{
				Adunion4Unity.IsMainMenu = false;
				Adunion4Unity.Instance.HiddenVideoIcon();
				// On very bad phones the store is refused before any sound plays. Otherwise the
				// menu is hidden before the shop opens.
				if(GameSystemSetting.IsVeryBadPhone())
				{
					UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.NotSupport);
					return;
				}
				AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Hide, null);
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Show,new ShopParam(ShopWindow.Clothes,UIWindows.MainMenu));
			}
		}
	}
	
	/// <summary>
	/// Maps the shared top-bar buttons: gem and gold open the store with that currency, and blood
	/// opens the supplies shop, which is refused on very bad phones.
	/// </summary>
	private void CommonButtonClicked(UICommonButtons button)
	{
		switch(button)
		{
		case UICommonButtons.GemAdd:
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,new StoreParam(PriceType.Gem,UIWindows.MainMenu));
			break;
		case UICommonButtons.GoldAdd:
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,new StoreParam(PriceType.Gold,UIWindows.MainMenu));
			break;
		case UICommonButtons.BloodAdd:
			if(GameSystemSetting.IsVeryBadPhone())
			{
				UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.NotSupport);
				return;
			}
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Hide, null);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Show,new ShopParam(ShopWindow.Supplies,UIWindows.MainMenu));
			break;
		}
	}
	
	public void ButtonStartClicked()
	{
		// The target scene comes from the saved scene id. If that scene still needs downloading,
		// the downloading window opens instead of loading.
		GameScenes	needingScene = GameSceneCtrl.GetSceneFromID(GameDataSave.CurrentSceneID);
		if(GameSceneDownload.NeedDownloadScene(needingScene))
		{
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Downloading_Show, new UIDownloadPara(needingScene,SceneState.ForFighting,DownloadingCall.MainMenu));
		}
		else
		{
			if(!GameDataSave.HasPlayedTutorial)
			{
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.guide_2_press_start, 1);
			}
			// The time scale is reset to 1 before loading, so a paused scale does not carry into
			// the fight.
			GameCtrl.SetTimeScale(1);
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Hide, null);
			UI_Manage.GetInstance().uiCommon.Show(UICommonType.Loading,null);
			// Very bad phones always load the Bar, with NoviceVillage recorded as the last
			// fighting scene, instead of the saved scene.
			if(GameSystemSetting.IsVeryBadPhone())
			{
				GameSceneCtrl.lastFightingScene = GameScenes.NoviceVillage;
				GameSceneCtrl.LoadingScene(GameScenes.Bar,SceneState.ForFighting);
			}
			else
			{
				GameSceneCtrl.LoadingScene(needingScene,SceneState.ForFighting);
			}
		}
	}
	
	/// <summary>
	/// Returns false while the menu is inactive, leaving the button untouched. Otherwise it shows
	/// or hides the offer button to match LimitedOfferLoader and returns the same answer, which
	/// Update uses as a gate.
	/// </summary>
	public  bool CheckSpecialOffer()
	{
		if(!this.gameObject.active)
		{
			return false;
		}
		if(LimitedOfferLoader.CanShowSpecialOffer())
		{
			buttonSpecialOffer.gameObject.SetActiveRecursively(true);
			return true;
		}
		else
		{
			buttonSpecialOffer.gameObject.SetActiveRecursively(false);
			return false;
		}
	}
	
	/// <summary>
	/// Hides the more-games dot once it has been clicked, before the tutorial is done, or when
	/// there is no network; in any other case the dot is left as it is.
	/// </summary>
	public void CheckMoreGames()
	{
		if(GameDataSave.ClickedMoregames)
		{
			MoregamePoint.SetActiveRecursively(false);
			return;
		}
		if(!GameDataSave.HasPlayedTutorial)
		{
			MoregamePoint.SetActiveRecursively(false);
			return ;
		}
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			MoregamePoint.SetActiveRecursively(false);
			return ;
		}
	}
	
	public void SetTutorialStep(UIMianMenuTutorialStep tutorialStep)
	{
		switch(tutorialStep)
		{
		// The start button gets its own UIPanel at depth 22, giving it a draw order separate from
		// the menu panel during the tutorial.
		case UIMianMenuTutorialStep.Setp_ClickStart:
			UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.MainMenuStart);
			UIPanel ojbtn = this.objectButtoNStart.gameObject.AddComponent<UIPanel>(); 
			ojbtn.depth = 22;
			ojbtn.SetDirty();
			gameObject.GetComponent<UIPanel>().SetDirty();
			// Toggling the button off and on re-enables its widgets after the panel change; the
			// Finish branch does the same after removing the panel.
			this.objectButtoNStart.SetActiveRecursively(false);
			this.objectButtoNStart.SetActiveRecursively(true);
			break;
		case UIMianMenuTutorialStep.Finish:
			UI_Manage.GetInstance().uiCommon.uiTutorial.Hide();
			ojbtn = this.objectButtoNStart.GetComponent<UIPanel>();
			Destroy( ojbtn);
			gameObject.GetComponent<UIPanel>().SetDirty();
			this.objectButtoNStart.SetActiveRecursively(false);
			this.objectButtoNStart.SetActiveRecursively(true);
			break; 
		}
	}
	
	/// <summary>
	/// Waits one frame before disabling the fake loading, so the menu music and first frame start
	/// first.
	/// </summary>
	IEnumerator CloseFakingLoading()
	{
		yield return null;
		AndroidUnityInteract.disableFakeLoading();
	}
	
	public void UpdateAchievementPoint()
	{
		// The dot is updated only while the achievement button is active; otherwise it keeps its
		// last state.
		if(!this.buttonAchievement.gameObject.active)
		{
			return ;
		}
		this.AchievementPoint.SetActiveRecursively(AchievementLoader.GetCanReward());
	}
	
	public void UpdateSevenBonusPoint()
	{
		if(!this.buttonDailyBonus.gameObject.active)
		{
			return ;
		}
		// The dot needs both an available reward and a finished tutorial.
		this.SevenBonusPoint.SetActiveRecursively(this.CanRewardDailyBonus() && GameDataSave.HasPlayedTutorial);
	}
	
	/// <summary>
	/// Runs on every activation, including the one in Show. It resets the ad flags, shows the main
	/// menu icon and requests a full-screen ad.
	/// </summary>
	public void OnEnable()
	{
		Debug.Log("+++ mainmenu.OnEnable()");
		Adunion4Unity.Instance.sendMenuCallBack();
		Adunion4Unity.IsMainMenu = true;
		Adunion4Unity.IsSpecialActive = false;
		Adunion4Unity.IsDailyActive = false;
		Adunion4Unity.Instance.showMainMenuIcon();
		Adunion4Unity.Instance.LogGoChildName(this.gameObject);
		Adunion4Unity.Instance.ShowFullScreenAd("14");
	}
	
}
