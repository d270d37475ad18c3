/*
 * Runs the panel shown after a mission is lost. The parent mission panel calls Show, which copies
 * the passed parameters, fills in the mission title and bonus-objective markers, chooses a
 * retry-only or a retry-or-continue layout, pauses game time and registers an Escape handler. When
 * the opening animation ends, a failure counter decides whether a tutorial step, a limited offer
 * or a small full-screen ad appears. Button clicks lead to retry, paid or free continue, the
 * give-up dialog, the shop, or a rewarded ad whose readiness Update polls on a short period. Hide
 * undoes the pause and the listener, and the object deactivates once the closing animation ends.
 */
using UnityEngine;

public class UI_MissionFailed : MonoInstance<UI_MissionFailed>, UIBase {
	public UI_AnimationCtrl uiAnimationCtrl;
	
	private UI_MissionRelate uiMissionRelate;
	
	public UIButton   buttonRetry;
	public UIButton   buttonContinue;
	public UIButton   buttonGiveUp;
	//Buttons in retry&Continue 
	public UIButton   buttonRetry2;
	public UIButton   buttonStore;
	
	public UILabel    lMissionName;
	
	//leftState
	public GameObject objectRetry;
	
	//rightState
	public GameObject objectRetryContinue;
	public UIButton   btUnityAds;
	public UISprite   sUnityAds;
	public GameObject ExtraDescibe1;
	public GameObject ExtraDescibe2;
	public UISprite   spriteExtra1;	
	public UISprite   spriteExtra2;	
	public UILabel	  labelExtra1;	
	public UILabel	  labelExtra2;	
	public GameObject objectCost;
	public UISprite   spriteCost;
	public UILabel    labelCost;	
	public GameObject objectFreeContinue;
	public UILabel	  lFreeTimes;	
	
	PriceType priceType;
	/// <summary>
	/// Cost of a paid continue. Show sets it to 5, or to 0 when a free continue is left today; a
	/// value of 0 or less makes the Continue click use up one free continue.
	/// </summary>
	int price;
	/// <summary>
	/// Set by EnableButtons and DisableButtons, so it tracks which of the two ran last.
	/// </summary>
	bool buttonEnable = false;
	
	/// <summary>
	/// Periodic timer for polling ad readiness; Show gives it a 0.2 period and Update restarts it
	/// each time it expires.
	/// </summary>
	FlexibleRealTimeRegulator m_tTimeRegular = new FlexibleRealTimeRegulator();
	
	// Use this for initialization
	void Start () {
		// All six buttons share one handler, which tells them apart by comparing the clicked
		// GameObject.
		UIEventListener.Get( buttonRetry.gameObject ).onClick = ButtonOnClicked;
	    UIEventListener.Get( buttonRetry2.gameObject ).onClick = ButtonOnClicked;
		UIEventListener.Get( buttonContinue.gameObject ).onClick = ButtonOnClicked;
		UIEventListener.Get( buttonGiveUp.gameObject ).onClick = ButtonOnClicked;
		UIEventListener.Get( buttonStore.gameObject ).onClick = ButtonOnClicked;
		UIEventListener.Get( btUnityAds.gameObject ).onClick = ButtonOnClicked;
	}
	
	/// <summary>
	/// Lets the local scale be reset to one only on the first Show.
	/// </summary>
	private bool hasSetScale = false;
	private UIMissionRelatePara uiMissionRelPara;
	
	/// <summary>
	/// Last failed mission and its run of consecutive failures, read by AnimationInFinished. Only a
	/// branch mission failed again with the same ID extends the run; any other failure restarts it
	/// at 1.
	/// </summary>
	private MissionUnlockType lastMissionType = MissionUnlockType.Main;
	private int lastMissionID = 0;
	private int sameMissionFailedNum = 0;
	/// <summary>
	/// Filled by UpdateMission on every Show from the saved current mission.
	/// </summary>
	private MissionUnlockType missionType;
	private int missionID;
	
	//任务失败次数统计，用于决定广告展示
	public static int MissionFailedTimesForAds = 0;
	
	/// <summary>
	/// Checks ad readiness only when the timer period has elapsed, then restarts the timer, so the
	/// check runs once per period instead of every frame.
	/// </summary>
	void Update () {
		if (m_tTimeRegular.IsTimeEnd())
		{
			m_tTimeRegular.ReEnableRegulator();
			UpdateUnityAdsButton();
		}
	}
	
	/// <summary>
	/// para must not be null. It is copied so that the parent's later SetCurrentWindow calls, which
	/// rewrite showWhich and whichCallMe on its shared object, do not change what this panel reads.
	/// </summary>
	public void Show(UI_MissionRelate uiParent, MissionRelateWindows window, UIMissionRelatePara para) {
		
		uiMissionRelate = uiParent;
		
		uiMissionRelPara = new UIMissionRelatePara(para);
		
		if (! hasSetScale){
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}
		
		// The parent deactivated every dialog before calling this, so this turns on both layout
		// groups; each case below hides the one it does not use.
		gameObject.SetActiveRecursively(true);
		
		// Default price, so the retry-only layout also leaves a defined value.
		price = 5;
		
		// Must run before AnimationInFinished, which reads the missionType and missionID set here.
		UpdateMission();
		
		switch (window) {
		case MissionRelateWindows.MissionFailed_Retry:
			objectRetryContinue.SetActiveRecursively(false);
			break;
		case MissionRelateWindows.MissionFailed_RetryContinue:
			objectRetry.SetActiveRecursively(false);
			// Free continues come from the player's FreeContinueTimes and are counted per day. On
			// the first failure of a new day, the stored day is updated, today's used count goes
			// back to 0, and a free continue is offered. Example: FreeContinueTimes 2 and 1 used
			// today gives 1 < 2, so the panel offers it and shows x1.
			bool haveFreeTimes = false;
			var freeCount = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.FreeContinueTimes;
			if (freeCount > 0)
			{
				if (GameDataSave.FreeRevivalDayTime != MathfVec.GetNativeDayTime())
				{
					GameDataSave.FreeRevivalDayTime = MathfVec.GetNativeDayTime();
					GameDataSave.FreeRevivalTimesToday = 0;
					haveFreeTimes = true;
				}
				else if (GameDataSave.FreeRevivalTimesToday < freeCount)
				{
					haveFreeTimes = true;
				}
			}
			if (haveFreeTimes)
			{
				objectFreeContinue.SetActiveRecursively(true);
				objectCost.SetActiveRecursively(false);
				lFreeTimes.text = "x"+(freeCount - GameDataSave.FreeRevivalTimesToday).ToString();
				// A price of 0 marks this continue as free for the Continue click, so nothing is
				// charged and one free use is counted.
				price = 0;
			}
			else
			{
				objectFreeContinue.SetActiveRecursively(false);
				objectCost.SetActiveRecursively(true);
				price = 5;
			}
			break;
		}
		
		// enable button
		EnableButtons();
		
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, AnimationInFinished, AnimationOutFinished);
		
		// Game time stays paused until Hide calls RecoverTimeScale, so each Show needs a matching
		// Hide.
		GameCtrl.SetTimeScale(0);
		
		//Add escape listener
		UI_Manage.GetInstance().PushInputEscapeLisener( KeyEscapeClicked );
		
		// Restarts the readiness poll each time the panel opens.
		m_tTimeRegular.ResetPeriodTime(0.2f);
		
		// The ad button starts greyed on each Show; the next poll lights it if an ad is ready.
		isUnityAdsReady = false;
		SetUnityAdsButtonState(isUnityAdsReady);
	}
	
	/// <summary>
	/// Clears either mission-failed tutorial step so its overlay does not stay after the panel
	/// closes.
	/// </summary>
	public void Hide() {
		if(UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedCloseGiveUp
			|| UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedBuyWeapon){
			CloseTutorial();
		}
		
		
		// Disabled first, so clicks during the closing animation do nothing.
		DisableButtons();
		
		GameCtrl.RecoverTimeScale();
		//Remove escape listener
		UI_Manage.GetInstance().PopInputEscapeLisener( KeyEscapeClicked );
		
		uiAnimationCtrl.Hide(false);
	}
	
	/// <summary>
	/// Runs when the opening animation ends. It returns early when full-screen ads can't be shown
	/// or when the panel reopened on return from the shop, and then neither the ad counter nor the
	/// failure run moves.
	/// </summary>
	public void AnimationInFinished() {
		if(!AndroidUnityInteract.CanShowFullScreen() || (uiMissionRelPara != null && uiMissionRelPara.IsShopCallMe))
		{
			return;
		}
		
		MissionFailedTimesForAds++;
		
		if(this.lastMissionType == this.missionType
	        && this.missionType == MissionUnlockType.Branch
	        && this.lastMissionID == this.missionID)
		{
			this.sameMissionFailedNum++;
		}
		else
		{
			this.lastMissionType = this.missionType;
			this.lastMissionID = this.missionID;
			this.sameMissionFailedNum = 1;
		}
		
		// Five consecutive failures of the same branch mission, after the basic tutorial has been
		// played, show the Give Up tutorial once ever. The run then restarts from 0 and no ad
		// plays this time, though the ad counter has already risen.
		if(this.sameMissionFailedNum >= 5
		   && GameDataSave.HasPlayedTutorial
		   && !GameDataSave.HasPlayedCloseGiveUp
		   && !uiMissionRelPara.IsShopCallMe)
		{//教程：连续5次
		//Play tutorial close give up button 
			this.sameMissionFailedNum = 0;
			Debug.Log("****************TutorialStep.MissionFailedCloseGiveUp");
			GameDataSave.HasPlayedCloseGiveUp = true;
			UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.MissionFailedCloseGiveUp);
			
		}else if (uiMissionRelPara != null && !uiMissionRelPara.IsShopCallMe)
		{
			// The static counter cycles through 1, 2 and 3. The first failure shows a small ad,
			// the second a limited offer if one is available and otherwise a small ad, and the
			// third the weapon tutorial if eligible and otherwise a small ad. Any value above 3
			// also resets it and shows a small ad.
			switch(MissionFailedTimesForAds){
				case 1: //第一次失败小广告
					AndroidUnityInteract.showFullScreenSmall();
					Debug.Log("****************1AndroidUnityInteract.showFullScreenSmall()");
					break;
				case 2: //第二次失败限时礼包or小广告
					if(LimitedOfferLoader.CanShowSpecialOffer())
					{
						UI_Manage.GetInstance().HandleMessage( UI_Manage_Message.UMM_SpecialOffer_Show, UIWindows.MissionRelateUI );
						Debug.Log("****************LimitedOfferLoader.CanShowSpecialOffer()");
					}
					else
					{
						AndroidUnityInteract.showFullScreenSmall();
						Debug.Log("****************2AndroidUnityInteract.showFullScreenSmall()");
					}
					break;
				// The weapon tutorial needs the basic tutorial done, this tutorial not yet played,
				// at least 10000 gold, and HasBuyedGoodWeapon(10000, 100) returning false.
				case 3: //第三次失败
					//教程購買武器
					if(GameDataSave.HasPlayedTutorial && 
						!GameDataSave.HasPlayedBuyWeapon && 
						GameDataSave.Gold >= 10000 && 
						!GunLoader.HasBuyedGoodWeapon(10000, 100))
					{
						GameDataSave.HasPlayedBuyWeapon = true;
						UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.MissionFailedBuyWeapon);
						Debug.Log("****************TutorialStep.MissionFailedBuyWeapon");
					}
					else
					{
						AndroidUnityInteract.showFullScreenSmall();
						Debug.Log("****************3AndroidUnityInteract.showFullScreenSmall()");
					}
					
					// Reset so that the next counted failure starts the cycle again at 1.
					MissionFailedTimesForAds = 0;
					break;
				default: //失败次数>3，则重回小广告
					MissionFailedTimesForAds = 0;
					AndroidUnityInteract.showFullScreenSmall();
					Debug.Log("****************4AndroidUnityInteract.showFullScreenSmall()");
					break;
			}
		}
	}
	
	/// <summary>
	/// Callback from the closing animation; the object is deactivated only after it has finished
	/// playing.
	/// </summary>
	public void AnimationOutFinished() {
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons() {
		buttonEnable = true;
		buttonRetry.isEnabled = true;
		buttonRetry2.isEnabled = true;
		buttonContinue.isEnabled = true;
		buttonGiveUp.isEnabled = true;
		buttonStore.isEnabled = true;
		btUnityAds.isEnabled = true;
	}
	
	public void DisableButtons() {
		buttonEnable = false;
		buttonRetry.isEnabled = false;
		buttonRetry2.isEnabled = false;
		buttonContinue.isEnabled = false;
		buttonGiveUp.isEnabled = false;
		buttonStore.isEnabled = false;
		btUnityAds.isEnabled = false;
	}
	
	/// <summary>
	/// Escape closes a small full-screen ad that is showing and any mission-failed tutorial step;
	/// it does not close this panel.
	/// </summary>
	public void KeyEscapeClicked() {
		if(AndroidUnityInteract.isFullScreenSmallShowing())
		{
			AndroidUnityInteract.hideFullScreenSmall();
		}
		if(UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedCloseGiveUp
			|| UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedBuyWeapon){
			CloseTutorial();
		}
	}
	
	/// <summary>
	/// A click on any button first dismisses an open mission-failed tutorial step.
	/// </summary>
	private void ButtonOnClicked(GameObject button) {
		
		if(UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedCloseGiveUp
			|| UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedBuyWeapon){
			CloseTutorial();
		}
		
		// Store restores the main music, hides this panel, and opens the shop on the weapon tab,
		// passing this window and the copied parameters as the caller.
		if(button == buttonStore.gameObject) {
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
        	AudioController.GetInstance().ClearMusic(AudioName.env);
        	AudioController.GetInstance().PlaySound(AudioName.music_main);
			
			Hide();
			
			UI_Manage.GetInstance().HandleMessage( UI_Manage_Message.UMM_Shop_Show, new ShopParam(ShopWindow.Weapon, UIWindows.MissionRelateUI_MissionFailed, uiMissionRelPara) );
		}
		else if (button == buttonRetry.gameObject || button == buttonRetry2.gameObject) {
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			RetryMission();
		}
		else if (button == buttonContinue.gameObject) {
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			// For a free continue, one daily use is counted here; ContinueMission(false) then
			// charges price 0, which passes the balance check and deducts nothing.
			if (price <= 0)
			{
				GameDataSave.FreeRevivalTimesToday++;
			}
			ContinueMission(false);
		}
		else if (button == buttonGiveUp.gameObject) {
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			// Opens the give-up dialog with MissionRelateUI as caller, so its Retry and Give Up go
			// through uiMissionRelateCreator instead of calling MissionCtrl directly.
			uiMissionRelate.SetCurrentWindow(MissionRelateWindows.MissionGiveUp, UIWindows.MissionRelateUI);
		}
		else if (button == btUnityAds.gameObject) {
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			// Nothing happens unless an ad is ready; after a successful play,
			// UnityAdsPlayedSuccessed grants a free continue.
			if(AndroidUnityInteract.IsUnityAdsReady()){
			AndroidUnityInteract.ShowUnityAds(UnityAdsPlayedSuccessed);
			}
		}
	}

	/// <summary>
	/// Restarts the mission, closes the panel, and sends the player controller a recovery message
	/// with no delay.
	/// </summary>
	public void RetryMission() {
		MissionCtrl.GetInstance().RetryMission();
		
		Hide();
		
		MessageDispatcher.Instance.DispatchMsg(0, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_RecoverSuccess);
	}

	/// <summary>
	/// IsFree skips charging. On the paid path, a short balance opens the store and returns with
	/// the panel still open and the player not healed; for example, price 5 with 3 gems opens the
	/// gem store and deducts nothing. Otherwise the player goes back to full health, the HUD
	/// refreshes, a recovery message goes out and the panel hides.
	/// </summary>
	public void ContinueMission(bool IsFree) {
		if(!IsFree)
		{
			switch (priceType) {
			case PriceType.Gem:
				if (GameDataSave.Gem < price) {
					UI_Manage.GetInstance().HandleMessage( UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.MissionRelateUI) );
					return;
				}
				GameDataSave.AddGem(-price);
				break;
			case PriceType.Gold:
				if (GameDataSave.Gold < price) {
					UI_Manage.GetInstance().HandleMessage( UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.MissionRelateUI) );
					return;
				}
				GameDataSave.AddGold(-price);
				break;
			}
		}
		MyPlayerRealtimeData playerData = MyPlayerLoader.GetMyPlayerRealtimeData();
		playerData.current_blood = playerData.max_blood;
		
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateBlood();
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		
		MessageDispatcher.Instance.DispatchMsg(0, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_RecoverSuccess);
		
		Hide();
	}

	/// <summary>
	/// Clears the failed mission and moves on to the next one. Health is raised to at least 10, so
	/// 0 becomes 10 and 25 stays 25, before the HUD refresh and the recovery message.
	/// </summary>
	public void GiveUpMission() {
		MissionCtrl.GetInstance().MissionFailedClear();
		MissionCtrl.GetInstance().InitNextMission();
		
		//If dead, recover to 10
		MyPlayerRealtimeData playerData = MyPlayerLoader.GetMyPlayerRealtimeData();
		playerData.current_blood = Mathf.Max(10, playerData.current_blood);
		
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateBlood();
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		
		MessageDispatcher.Instance.DispatchMsg(0, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_RecoverSuccess);
		Hide();
	}

	/// <summary>
	/// The loss sound is skipped when the panel reopens on return from the shop. missionID indexes
	/// the title and description tables directly.
	/// </summary>
	private void UpdateMission() {
		if(!uiMissionRelPara.IsShopCallMe)
		{
			AudioController.GetInstance().PlaySound(AudioName.lose);
		}
		
		if (GameDataSave.ReceivedCurMissionMain) {
			missionType = MissionUnlockType.Main;
			missionID = GameDataSave.MissionMainID;
			lMissionName.text = MissionString.MissionMainTitle[missionID];
			
			AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.main_quest_lose, missionID);
		}
		else {
			missionType = MissionUnlockType.Branch;
			missionID = GameDataSave.MissionBranchID;
			lMissionName.text = MissionString.MissionBranchTitle[missionID];
			
			AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.side_quest_lose, missionID);
		}
		
		// The main and branch cases have the same steps with different loaders and tables. Each
		// bonus marker shows finished when the objective is recorded as done or
		// CheckSpecialFinished reports it met now; an empty objective slot shows the not-have
		// marker.
		switch (missionType) {
		case MissionUnlockType.Main:
			MissionMainOriData ori = MissionMainLoader.GetMissionOriData(missionID);
			MissionMainRealData real = MissionMainLoader.GetMissionMainRealData(missionID);
			
			if (ori.specialMission01 != MissionSpecialType.Empty) {
				if (real.hasFinishedSpecial1 || MissionCtrl.GetInstance().CheckSpecialFinished(ori.specialMission01, ori.special_01_para, true)) {
					spriteExtra1.spriteName = MyString.SpecMisFinishedUIname;
				}
				else {
					spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;	
				}
			}
			else {
				spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;
			}
			
			if (ori.specialMission02 != MissionSpecialType.Empty) {
				if (real.hasFinishedSpecial2 || MissionCtrl.GetInstance().CheckSpecialFinished(ori.specialMission02, ori.special_02_para, true)) {
					spriteExtra2.spriteName = MyString.SpecMisFinishedUIname;
				}
				else {
					spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;	
				}
			}
			else {
				spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;	
			}

			labelExtra1.text = MissionString.SpecialMissionMainDescibe1[missionID];
			labelExtra2.text = MissionString.SpecialMissionMainDescibe2[missionID];
			
			break;
		case MissionUnlockType.Branch:
			MissionBranchOriData ori1 = MissionBranchLoader.GetMissionBranchOriData(missionID);
			MissionBranchRealData real1 = MissionBranchLoader.GetMissionBranchRealData(missionID);
			
			if (ori1.specialMission01 != MissionSpecialType.Empty) {
				if (real1.hasFinishedSpecial1 || MissionCtrl.GetInstance().CheckSpecialFinished(ori1.specialMission01, ori1.special_01_para, true)) {
					spriteExtra1.spriteName = MyString.SpecMisFinishedUIname;
				}
				else {
					spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;		
				}
			}
			else {
				spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;		
			}
			
			if (ori1.specialMission02 != MissionSpecialType.Empty) {
				if (real1.hasFinishedSpecial2 || MissionCtrl.GetInstance().CheckSpecialFinished(ori1.specialMission02, ori1.special_02_para, true)) {
					spriteExtra2.spriteName = MyString.SpecMisFinishedUIname;
				}
				else {
					spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;		
				}
			}
			else {
				spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;		
			}

			labelExtra1.text = MissionString.SpecialMissionBranchDescibe1[missionID];
			labelExtra2.text = MissionString.SpecialMissionBranchDescibe2[missionID];
			
			break;
		}
	}
	
	
	/// <summary>
	/// Changes the button only when readiness differs from the last state applied, so the sprites
	/// are not reassigned on every poll.
	/// </summary>
	private void UpdateUnityAdsButton(){
		if (AndroidUnityInteract.IsUnityAdsReady()) {
			if(!isUnityAdsReady){
				SetUnityAdsButtonState(true);
			}
		}
		else{ 
			if(isUnityAdsReady){
				SetUnityAdsButtonState(false);
			}
		}
	}
	
	/// <summary>
	/// Last readiness applied to the button, reset to false on each Show.
	/// </summary>
	private bool isUnityAdsReady = false;
	private void SetUnityAdsButtonState(bool isReady)
	{
		isUnityAdsReady = isReady;
		// Each state puts the same sprite name on both the button's normal sprite and the sprite
		// widget.
		if (isReady)
		{
			btUnityAds.normalSprite = "BT_shangDian";
			sUnityAds.spriteName = "BT_shangDian";
		}
		else
		{
			btUnityAds.normalSprite = "UI_FREE_greybackground";
			sUnityAds.spriteName = "UI_FREE_greybackground";
		}
	}
	
	/// <summary>
	/// Callback after the rewarded ad plays. It greys the button and grants a continue only if the
	/// panel is still active; the continue is free, so nothing is charged and no daily free use is
	/// counted.
	/// </summary>
	public void UnityAdsPlayedSuccessed(){
		SetUnityAdsButtonState(false);
		
		if (this.gameObject.active)
		{ ContinueMission(true); }
		
	}
	
	/// <summary>
	/// Setting the step to FinishedAll dismisses whichever tutorial step is showing.
	/// </summary>
	private void CloseTutorial(){
		UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.FinishedAll);
	}
}
