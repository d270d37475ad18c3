/*
 * Show stores the mission's type and id and takes the title from the main or branch table. It then
 * sets time scale 0 and registers an Escape listener. Hide disables Accept, recovers the time
 * scale, removes the listener and plays the out animation, whose end deactivates the panel. Accept
 * hands the stored type and id to MissionCtrl before hiding.
 */
using UnityEngine;

// The "new mission" panel of UI_MissionRelate: the mission's name; Accept takes it on, Escape closes.
public class UI_MissionAccept : MonoInstance<UI_MissionAccept>, UIBase {
	
	public UI_AnimationCtrl uiAnimationCtrl;
	
	public UIButton buttonAccept;
	public UILabel  lMissionName;
	
	private MissionUnlockType missionType;
	private int missionID;
	
	void Start () {
		UIEventListener.Get( buttonAccept.gameObject ).onClick = ButtonOnClicked;
	}
	
	public void Show(UI_MissionRelate uiParent, MissionUnlockType type, int _missionID) {
		missionType = type;
		missionID = _missionID;
		
		gameObject.SetActiveRecursively(true);
		
		if (missionType == MissionUnlockType.Main)
			lMissionName.text = MissionString.MissionMainTitle[missionID];
		else
			lMissionName.text = MissionString.MissionBranchTitle[missionID];
		
		EnableButtons();
		
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
		
		GameCtrl.SetTimeScale(0);
		
		UI_Manage.GetInstance().PushInputEscapeLisener( KeyEscapeClicked );
	}
	
	public void Hide() {
		DisableButtons();
		
		GameCtrl.RecoverTimeScale();
		
		UI_Manage.GetInstance().PopInputEscapeLisener( KeyEscapeClicked );
		
		uiAnimationCtrl.Hide(false);
	}
	
	public void AnimationOutFinished() {
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons() {
		buttonAccept.isEnabled = true;
	}
	
	public void DisableButtons() {
		buttonAccept.isEnabled = false;
	}
	
	public void KeyEscapeClicked () {
		// Escape closes the panel only while Accept is enabled, so it does nothing once Hide has
		// begun.
		if ( buttonAccept.isEnabled ) {
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			Hide();
		}
	}
	
	private void ButtonOnClicked(GameObject button) {
		AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
		MissionCtrl.GetInstance().AcceptMission(missionType, missionID);
		Hide();
	}
}
