/*
 * Shows the give-up confirmation dialog with Retry, Give Up and Back buttons. Show records which
 * window opened it. When the caller is the mission-failed panel, Retry and Give Up go through
 * uiMissionRelateCreator; otherwise they act on MissionCtrl directly. While the dialog is open,
 * game time is paused and an Escape listener is pushed, and Hide undoes both. Escape works like
 * Back.
 */
using UnityEngine;

public class UI_MissionGiveUp : MonoInstance<UI_MissionGiveUp>, UIBase {
	
	public UI_AnimationCtrl uiAnimationCtrl;
	
	private UI_MissionRelate uiMissionRelate;
	private UIWindows whichCallMe; // Record which component call me, for call back
	
	public UIButton   buttonRetry;
	public UIButton   buttonGiveUp;
	public UIButton   buttonBack;

	
	// Use this for initialization
	void Start () {
		UIEventListener.Get( buttonRetry.gameObject ).onClick = ButtonOnClicked;
		UIEventListener.Get( buttonGiveUp.gameObject ).onClick = ButtonOnClicked;
		UIEventListener.Get( buttonBack.gameObject ).onClick = ButtonOnClicked;
	}
	
	public void Show(UI_MissionRelate uiParent, UIWindows _whichCallMe) {
		uiMissionRelate = uiParent;
		whichCallMe = _whichCallMe;
		
		gameObject.SetActiveRecursively(true);
		
		// Runs after the hierarchy is activated, which brings the Retry button back after a
		// kill-all mission had hidden it.
		UpdateMission();
		
		// enable button
		EnableButtons();
		
		// No callback for the opening animation; the closing callback deactivates the object.
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
		
		GameCtrl.SetTimeScale(0);
		
		//Add escape listener
		UI_Manage.GetInstance().PushInputEscapeLisener( KeyEscapeClicked );
	}
	
	public void Hide() {
		DisableButtons();
		
		GameCtrl.RecoverTimeScale();
		//Remove escape listener
		UI_Manage.GetInstance().PopInputEscapeLisener( KeyEscapeClicked );
		
		uiAnimationCtrl.Hide(false);
	}
	
	public void AnimationOutFinished() {
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons() {
		buttonRetry.isEnabled = true;
		buttonGiveUp.isEnabled = true;
		buttonBack.isEnabled = true;
	}
	
	public void DisableButtons() {
		buttonRetry.isEnabled = false;
		buttonGiveUp.isEnabled = false;
		buttonBack.isEnabled = false;
	}
	
	public void KeyEscapeClicked () {
		// Escape acts only while Back is visible and enabled, so it is ignored during the closing
		// animation.
		if ( buttonBack.gameObject.active && buttonBack.isEnabled ) {
			ButtonOnClicked( buttonBack.gameObject );
		}
	}
	
	private void ButtonOnClicked(GameObject button) {
		if(button == buttonRetry.gameObject) {
			// A full-screen ad is requested before the retry runs.
			Adunion4Unity.Instance.ShowFullScreenAd("19");
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			// Any caller other than the mission-failed panel restarts the mission through
			// MissionCtrl directly.
			if (whichCallMe != UIWindows.MissionRelateUI)
			{
				MissionCtrl.GetInstance().RetryMission();
			}
			else //MissionFailedUI
			{
				UI_Manage.GetInstance().uiMissionRelateCreator.RetryMission();
			}
			Hide();
		}
		else if (button == buttonGiveUp.gameObject) {
			Adunion4Unity.Instance.ShowFullScreenAd("18");
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			// Logs the give-up event under the main or side mission ID, depending on which mission
			// is current.
			if(GameDataSave.ReceivedCurMissionMain){
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.main_quest_giveup,GameDataSave.MissionMainID);
			}
			else{
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.side_quest_giveup,GameDataSave.MissionBranchID);
			}
			
			// Any caller other than the mission-failed panel clears the failure, starts the next
			// mission and refreshes the replay panel.
			if (whichCallMe != UIWindows.MissionRelateUI)
			{
				MissionCtrl.GetInstance().MissionFailedClear();
				MissionCtrl.GetInstance().InitNextMission();
				UI_Manage.GetInstance().uiReplayMissionCreator.UpdateState();
			}
			else //MissionFailedUI
			{
				UI_Manage.GetInstance().uiMissionRelateCreator.GiveUpMission();
			}
			Hide();
		}
		else if (button == buttonBack.gameObject) {
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			Hide();
		}
	}

	/// <summary>
	/// Kill-all missions hide Retry and move Give Up to x = 0 so it sits alone in the centre;
	/// otherwise Give Up sits at x = 80 beside Retry.
	/// </summary>
	private void UpdateMission() {
		if (MissionCtrl.GetInstance() != null && MissionCtrl.GetInstance().IsInMissionKillAllPeople()) {
			buttonRetry.gameObject.SetActiveRecursively(false);
			
			Vector3 localPos = buttonGiveUp.transform.localPosition;
			localPos.x = 0;
			buttonGiveUp.transform.localPosition = localPos;
		}
		else {
			Vector3 localPos = buttonGiveUp.transform.localPosition;
			localPos.x = 80;
			buttonGiveUp.transform.localPosition = localPos;
		}
	}
}
