/*
 * Drives the map window. Show pauses game time, shows the shared coin, blood and back bars, opens
 * the map and the backpack on its blood tab, and plays an alpha animation, whose finish callback
 * shows the minimap and deactivates the window. Hide reverses this, restoring time scale and
 * hiding the shared bars. Buttons send further windows through UI_Manage.HandleMessage, and
 * SetTutorialStep raises chosen buttons above the rest for the guided tutorial by adding NGUI
 * panels of higher depth.
 */
using UnityEngine;
using System.Collections;

public class UI_Map : MonoInstance<UI_Map>,UIBase 
{

	public UI_AnimationCtrl uiAnimationCtrl;
	public UI_Map_MapCtrl uiMapCtrl;
	public UI_Map_BackPackCtrl uiBackPackCtrl;

	public UIButton buttonStore;

	/// <summary>
	/// Set from Show's parameter when it is non-null; a null parameter keeps the previous value.
	/// </summary>
	private UIWindows whichCallMe;
	/// <summary>
	/// Makes the scale reset in Show happen only the first time the window is shown.
	/// </summary>
	private bool hasSetScale = false;
	public ScreenAdaptorRoot screenAdaptorRoot;


	void Start ()
	{
		UIEventListener.Get(buttonStore.gameObject).onClick = ButtonOnClicked;
	}
	
	// Update is called once per frame
	private bool buttonEnable = true;
	void Update () 
	{
		if(!buttonEnable)
			return;
	}

	/// <summary>
	/// The parameter must be null or a boxed UIWindows, because any other type throws on the cast.
	/// Buttons are enabled before the show animation starts.
	/// </summary>
	public void Show(object param)
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		Adunion4Unity.Instance.ShowFullScreenAd("24");
		if(!hasSetScale)
		{
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}

		// Freezing time scale is why WaitingToShowAds measures real time instead of scaled time.
		GameCtrl.SetTimeScale(0.0f);
		gameObject.SetActiveRecursively(true);

		if(param != null)
		{
			whichCallMe = (UIWindows)param;
		}

		ShowUICommon();
		uiMapCtrl.Show();
		uiBackPackCtrl.Show(PackWindow.Blood,this);
		EnableButtons();

		uiAnimationCtrl.Show(UIAnimationType.Alpha,null,AnimationOutFinished);

		// The small full-screen ad is only queued once the tutorial is done and the elapsed-time
		// value from AndroidUnityInteract is at least 60.
		if(GameDataSave.HasPlayedTutorial && AndroidUnityInteract.GetShowFullScreenLastTimeDuration()>=60f)
		{
			StartCoroutine(WaitingToShowAds());
		}

	}

	/// <summary>
	/// Waits 0.1 seconds of real time. With time scale at 0, scaled waits such as WaitForSeconds
	/// would never finish, so Time.realtimeSinceStartup is polled each frame instead.
	/// </summary>
	IEnumerator WaitingToShowAds()
	{
	float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup-startTime < 0.1f)
		{
			yield return null;
		}
		AndroidUnityInteract.showFullScreenSmall();
	}

	public void ShowUICommon()
	{
		UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem,CommonButtonClicked);
		UI_Manage.GetInstance().uiCommon.Show(UICommonType.Blood,CommonButtonClicked);
		UI_Manage.GetInstance().uiCommon.Show(UICommonType.Back,CommonButtonClicked);
	}




	/// <summary>
	/// Buttons are disabled first so clicks are ignored during the hide animation. The common-bar
	/// buttons enabled in EnableButtons are not disabled here.
	/// </summary>
	public void Hide(object param)
	{
		if(Adunion4Unity.needVideoIcon2)
		{
			Adunion4Unity.Instance.ShowVideoIcon2();
		}
		DisableButtons();
		GameCtrl.RecoverTimeScale();
		uiBackPackCtrl.Hide();
		uiMapCtrl.Hide();
		UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
		UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Blood);
		UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Back);
		
		uiAnimationCtrl.Hide(false);
	}
	
	/// <summary>
	/// Passed as the finish callback of the show animation. It swaps this window out for the
	/// minimap in hint mode.
	/// </summary>
	public void AnimationOutFinished()
	{
		MiniMapCtrl.Instance.Show(MiniMapState.MiniMapWithHints);
		gameObject.SetActiveRecursively(false);
	}

	
	public void EnableButtons()
	{
		UI_Manage.GetInstance().uiCommon.EnableButtons();
		buttonEnable = true;
		uiMapCtrl.EnableButtons();
		uiBackPackCtrl.EnableButtons();
	}

	public void DisableButtons()
	{
		buttonEnable = false;
		uiMapCtrl.DisableButtons();
		uiBackPackCtrl.DisableButtons();
	}
	
	/// <summary>
	/// On phones flagged as very bad, only a "not supported" hint is shown and the map stays open.
	/// Otherwise the map is hidden first, which restores time scale and hides the shared bars, and
	/// then the shop opens on its clothes tab with UIMap recorded as the caller.
	/// </summary>
	private void ButtonOnClicked(GameObject button)
	{
		if(button == buttonStore.gameObject)
		{
			if(GameSystemSetting.IsVeryBadPhone() == true)
			{
				UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.NotSupport);
				return;
			}
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Map_Hide,null);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Show,
			                                      new ShopParam(ShopWindow.Clothes,UIWindows.UIMap,null));
		}
	}
	/// <summary>
	/// Gem and gold buttons open the store over the map without hiding it, passing UIMap as the
	/// caller. Back closes the map and re-shows the playing UI's bars and buttons.
	/// </summary>
	public void CommonButtonClicked(UICommonButtons button)
	{
		switch(button)
		{
			case UICommonButtons.GemAdd:
			{
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,
				                                      new StoreParam(PriceType.Gem,UIWindows.UIMap));
			}
			break;
			case UICommonButtons.GoldAdd:
			{
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,
				                                      new StoreParam(PriceType.Gold,UIWindows.UIMap));
			}
			break;
			case UICommonButtons.Back:
			{
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Map_Hide,null);
				UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
				UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
				AudioController.GetInstance().ClearMusic(AudioName.music_main);
				AudioController.GetInstance().PlaySound(AudioName.env,1);
				#region Tutorial
				// During the tutorial, an unfinished map step notifies the game controller's state
				// machine through the message dispatcher. Once that step is finished, the tutorial
				// word list is restored instead.
				if(GameDataSave.HasPlayedTutorial == false && GameCtrl.GetInstance()!=null)
				{
					if(GameDataSave.TutorialMapFinshed == false)
					{
						MessageDispatcher.Instance.DispatchMsg(-1,GameCtrl.GetInstance().gameCtrlEntity.ID(),
						                                       FSMMessageType.ClickedMapBack);
					}
					else
					{
						UI_Manage.GetInstance().uiCommon.uiTutorial.RecoverWordsList();
					}
				}
				#endregion
			}			
			break;
		}
	}


	public void IsTouchingMap()
	{
		uiMapCtrl.HideAnimalSkinHints();
	}

	int beferoDepth;
	/// <summary>
	/// Steps must run in order. ClickUseBlood adds a depth-22 panel to the first backpack slot's
	/// use button, ClickBack removes it and puts one on the shared back button, and Recoiver
	/// removes that one. Each step destroys the panel the previous step added.
	/// </summary>
	public void SetTutorialStep(UIMapTutorialStep tutorialStep)
	{
		switch(tutorialStep)
		{
			case UIMapTutorialStep.Step_ClickUseBlood:
				screenAdaptorRoot.Adjust();
				uiBackPackCtrl.uiMapList[0].objectButtonUse.SetActiveRecursively(true);
				UIPanel newPanel = uiBackPackCtrl.uiMapList[0].objectButtonUse.AddComponent<UIPanel>();
				newPanel.depth = 22;
				newPanel.SetDirty();
				break;
			case UIMapTutorialStep.Step_ClickBack:
				uiBackPackCtrl.uiMapList[0].objectButtonUse.SetActiveRecursively(true);
				UIPanel savePanel = uiBackPackCtrl.uiMapList[0].objectButtonUse.GetComponent<UIPanel>();
				GameObject.Destroy(savePanel);
				gameObject.GetComponent<UIPanel>().SetDirty();
			
				UIButton tempButtonReturn = UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.buttonBack;
				newPanel = tempButtonReturn.gameObject.AddComponent<UIPanel>();
				newPanel.depth = 22;
				newPanel.SetDirty();
				// Toggling the button off and on makes it re-register under the newly added panel.
				tempButtonReturn.gameObject.SetActiveRecursively(false);
				tempButtonReturn.gameObject.SetActiveRecursively(true);
				UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.gameObject.GetComponent<UIPanel>().SetDirty();
				gameObject.GetComponent<UIPanel>().SetDirty();
				break;
			case UIMapTutorialStep.Step_Recoiver:
				savePanel = UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.buttonBack.gameObject.GetComponent<UIPanel>();
				GameObject.Destroy(savePanel);
				UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.GetComponent<UIPanel>().SetDirty();
				gameObject.GetComponent<UIPanel>().SetDirty();
				break;
		}
	}

}
