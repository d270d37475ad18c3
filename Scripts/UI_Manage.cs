/*
 * Keeps a single persistent hub for the game's UI windows. It holds one creator object per window,
 * optionally flags and pre-initialises them, and routes show and hide messages to them. Other
 * scripts reach it through GetInstance and call HandleMessage with a message and an untyped
 * parameter, which is passed unchanged to the matching creator's Show or Hide. It also keeps a
 * stack of Escape-key listeners, and Update calls only the most recently pushed one, so the window
 * on top handles Escape. The inspector-assigned creator fields are read in Awake, so they must be
 * set in the scene.
 */
using UnityEngine;

public class UI_Manage : MonoBehaviour
{
	public Camera uiCamera;
	/// <summary>
	/// Shared bars (coins, blood, back button, hints, tutorial) that individual windows show and
	/// hide through this manager.
	/// </summary>
	public UI_Common uiCommon;

	//Playing
	public UI_PlayingUI_BloodFactory uiPlayingUIBloods;
	public UI_PlayingUI_SubBloodFactory uiPlayingUISubBloods;
	public UI_PlayingUI_DropList ui_PlayingUIDropList;

	//No Playing
	public UI_Character_Creator uiCharacterCreator;
	/// <summary>
	/// Creators below are wired in the inspector; InitAllUI and HandleMessage dereference them
	/// without null checks.
	/// </summary>
	public UI_PlayingUI_Creator uiPlayingUICreator;
	public UI_Shop_Creator uiShopCreator;
	public UI_Store_Creator uiStoreCreator;
	public UI_VipWindow_Creator uiVipWindowCreator;
	public UI_MainMenu_Creator uiMainMenuCreator;
	public UI_Setting_Creator uiSettingCreator;
	public UI_Rate_Creator uiRateCreator;
	public UI_Credits_Creator uiCreditsCreator;
	public UI_Downloading_Creator uiDownloadingCreator;
	public UI_FreeReward_Creator uiFreeRewardCreator;
	public UI_Exit_Creator uiExitCreator;
	public UI_Achievement_Creator uiAchievementCreator;
	public UI_Pause_Creator uiPauseCreator;
	public UI_ReplayMission_Creator uiReplayMissionCreator;
	public UI_MissionRelate_Creator uiMissionRelateCreator;
	public UI_ShootPractice_Creator uiShootPracticeCreator;
	public UI_QuickDraw_Creator uiQuickDrawCreator;
	public UI_HorseRide_Creator uiHorseRideCreator;
	public UI_Dart_Creator uiDartCreator;
	public UI_TwentyOne_Creator uiTwentyOneCreator;
	public UI_Map_Creator uiMapCreator;
	public UI_SpecialOffer_Creator uiSpecialOfferCreator;
	public UI_SevenDaily_Creator uiSevenDailyCreator;
	public UI_DiedRecover_Creator uiDiedRecoverCreator;
	public UI_Warnning_Creator uiWarnningCreator;



	/// <summary>
	/// The first UI_Manage to wake sets this; GetInstance returns it to every caller.
	/// </summary>
	private static UI_Manage instance;

	/// <summary>
	/// The first instance is kept across scene loads and becomes the singleton. Any later copy, for
	/// example one placed in a scene loaded afterwards, destroys its whole GameObject. It returns
	/// before InitAllUI, so creators are initialised only once.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			// Unity applies DontDestroyOnLoad to the component's GameObject, so the whole UI root
			// survives scene changes.
			GameObject.DontDestroyOnLoad(this);
			instance = this;
		}
		else
		{
			GameObject.Destroy(gameObject);
			return;
		}

		InitAllUI();
	}

	/// <summary>
	/// Runs once from Awake in two independent phases, each gated by a GameSystemSetting switch.
	/// The willDestroy flags are set before any Init call, so creators initialised here already see
	/// them.
	/// </summary>
	private void InitAllUI()
	{
		if(GameSystemSetting.ShouldDestroyUIWhenLoad())
		{
			// ShootPractice, QuickDraw, HorseRide, Dart and TwentyOne creators are not flagged in
			// this block.
			uiCharacterCreator.creator.willDestroy = true;
			uiPlayingUICreator.creator.willDestroy = true;
			uiShopCreator.creator.willDestroy = true;
			uiStoreCreator.creator.willDestroy = true;
			uiVipWindowCreator.creator.willDestroy = true;
			uiMainMenuCreator.creator.willDestroy = true;
			uiSettingCreator.creator.willDestroy = true;
			uiRateCreator.creator.willDestroy = true;
			uiCreditsCreator.creator.willDestroy = true;
			uiDownloadingCreator.creator.willDestroy = true;
			uiFreeRewardCreator.creator.willDestroy = true;
			uiExitCreator.creator.willDestroy = true;
			uiAchievementCreator.creator.willDestroy = true;
			uiPauseCreator.creator.willDestroy = true;
			uiReplayMissionCreator.creator.willDestroy = true;
			uiMissionRelateCreator.creator.willDestroy = true;
			uiMapCreator.creator.willDestroy = true;
			uiSpecialOfferCreator.creator.willDestroy = true;
			uiSevenDailyCreator.creator.willDestroy = true;
			uiDiedRecoverCreator.creator.willDestroy = true;
			uiWarnningCreator.creator.willDestroy = true;
		}
		// When UI is loaded dynamically, nothing is initialised here, and each creator is left to
		// set itself up when first shown.
		if(!GameSystemSetting.ShouldDynamicLoadUI())
		{
			uiCharacterCreator.Init();
			uiPlayingUICreator.Init();
			uiShopCreator.Init();
			uiStoreCreator.Init();
			uiVipWindowCreator.Init();
			uiMainMenuCreator.Init();
			uiSettingCreator.Init();
			uiRateCreator.Init();
			uiCreditsCreator.Init();
			uiDownloadingCreator.Init();
			uiFreeRewardCreator.Init();
			uiExitCreator.Init();
			uiAchievementCreator.Init();
			uiPauseCreator.Init();
			uiReplayMissionCreator.Init();
			uiMissionRelateCreator.Init();
			uiShootPracticeCreator.Init();
			uiQuickDrawCreator.Init();
			uiHorseRideCreator.Init();
			uiDartCreator.Init();
			uiTwentyOneCreator.Init();
			uiMapCreator.Init();
			uiSpecialOfferCreator.Init();
			uiSevenDailyCreator.Init();
			uiDiedRecoverCreator.Init();
			uiWarnningCreator.Init();
		}
	}

	/// <summary>
	/// Logs an error but still returns null when no instance has woken yet, for example when called
	/// before Awake. Callers then fail on the first member access.
	/// </summary>
	public static UI_Manage GetInstance()
	{
		if (instance == null)
		{
			Debug.LogError("UI_Manage.instance==null");
		}

		return instance;
	}

	/// <summary>
	/// Maps each message to one creator and one action: a _Show message calls Show(param), and a
	/// _Hide message calls Hide(param). The parameter's expected type is decided by the receiving
	/// window. For example, the map casts it to UIWindows, and the shop receives a ShopParam. A
	/// message value not listed falls through the switch and does nothing.
	/// </summary>
	public void HandleMessage(UI_Manage_Message message, object param)
	{
		switch(message)
		{
			case UI_Manage_Message.UMM_Character_Show:
			{
				uiCharacterCreator.Show(param);
			}
			break;

			case UI_Manage_Message.UMM_Character_Hide:
			{
				uiCharacterCreator.Hide(param);
			}
			break;

			case UI_Manage_Message.UMM_PlayingUI_Show:
			{
				uiPlayingUICreator.Show(param);
			}
			break;

			case UI_Manage_Message.UMM_PlayingUI_Hide:
			{
				uiPlayingUICreator.Hide(param);
			}
			break;

			case UI_Manage_Message.UMM_Shop_Show:
			{
				uiShopCreator.Show(param);
			}
			break;

			case UI_Manage_Message.UMM_Shop_Hide:
			{
				uiShopCreator.Hide(param);
			}
			break;

			case UI_Manage_Message.UMM_Store_Show:
			{
				uiStoreCreator.Show(param);
			}
			break;

			case UI_Manage_Message.UMM_Store_Hide:
			{
				uiStoreCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_VipWindow_Show:
			{
				uiVipWindowCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_VipWindow_Hide:
			{
				uiVipWindowCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_MainMenu_Show:
			{
				uiMainMenuCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_MainMenu_Hide:
			{
				uiMainMenuCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Setting_Show:
			{
				uiSettingCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Setting_Hide:
			{
				uiSettingCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Rate_Show:
			{
				uiRateCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Rate_Hide:
			{
				uiRateCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Credits_Show:
			{
				uiCreditsCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Credits_Hide:
			{
				uiCreditsCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Downloading_Show:
			{
				uiDownloadingCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Downloading_Hide:
			{
				uiDownloadingCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_FreeReward_Show:
			{
				uiFreeRewardCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_FreeReward_Hide:
			{
				uiFreeRewardCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Exit_Show:
			{
				uiExitCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Exit_Hide:
			{
				uiExitCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Achievement_Show:
			{
				uiAchievementCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Achievement_Hide:
			{
				uiAchievementCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Pause_Show:
			{
				uiPauseCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Pause_Hide:
			{
				uiPauseCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_ReplayMission_Show:
			{
				uiReplayMissionCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_ReplayMission_Hide:
			{
				uiReplayMissionCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_MissionRelate_Show:
			{
				uiMissionRelateCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_MissionRelate_Hide:
			{
				uiMissionRelateCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_ShootPractice_Show:
			{
				uiShootPracticeCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_ShootPractice_Hide:
			{
				uiShootPracticeCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_QuickDraw_Show:
			{
				uiQuickDrawCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_QuickDraw_Hide:
			{
				uiQuickDrawCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_HorseRide_Show:
			{
				uiHorseRideCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_HorseRide_Hide:
			{
				uiHorseRideCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Dart_Show:
			{
				uiDartCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Dart_Hide:
			{
				uiDartCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_TwentyOne_Show:
			{
				uiTwentyOneCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_TwentyOne_Hide:
			{
				uiTwentyOneCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Map_Show:
			{
				uiMapCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Map_Hide:
			{
				uiMapCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_SpecialOffer_Show:
			{
				uiSpecialOfferCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_SpecialOffer_Hide:
			{
				uiSpecialOfferCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_SevenDaily_Show:
			{
				uiSevenDailyCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_SevenDaily_Hide:
			{
				uiSevenDailyCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_DiedRecover_Show:
			{
				uiDiedRecoverCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_DiedRecover_Hide:
			{
				uiDiedRecoverCreator.Hide(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Warnning_Show:
			{
				uiWarnningCreator.Show(param);
			}
			break;
				
			case UI_Manage_Message.UMM_Warnning_Hide:
			{
				uiWarnningCreator.Hide(param);
			}
			break;
		}
	}

	/// <summary>
	/// Callback invoked when Escape is pressed while its owner is on top of the listener stack.
	/// </summary>
	public delegate void InputEscapeLisener();
	/// <summary>
	/// Used as a stack: the last element is the active listener.
	/// </summary>
	public System.Collections.Generic.List<InputEscapeLisener> inputEscapeLiseners = new System.Collections.Generic.List<InputEscapeLisener>();
	public void PushInputEscapeLisener(InputEscapeLisener lisener)
	{
		inputEscapeLiseners.Add(lisener);
	}
	/// <summary>
	/// Removes the listener only if it is the current top. If another listener was pushed after it,
	/// or the list is empty, nothing changes, so windows must pop in reverse order of pushing.
	/// Delegate equality compares target and method, so a new delegate for the same instance method
	/// still matches.
	/// </summary>
	public void PopInputEscapeLisener(InputEscapeLisener lisener)
	{
		if(inputEscapeLiseners.Count >= 1 && inputEscapeLiseners[inputEscapeLiseners.Count-1] == lisener)
		{
			inputEscapeLiseners.RemoveAt(inputEscapeLiseners.Count-1);
		}
	}

	/// <summary>
	/// GetKeyDown is true only in the frame the key goes down, so one press calls the top listener
	/// once. A listener that pops itself inside the call does not cause a second call in the same
	/// frame.
	/// </summary>
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) && inputEscapeLiseners.Count>0)
		{
			inputEscapeLiseners[inputEscapeLiseners.Count-1]();
		}
	}
}
