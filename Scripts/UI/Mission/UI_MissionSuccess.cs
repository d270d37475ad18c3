/*
 * Shows the main mission's title if GameDataSave.ReceivedCurMissionMain is set, otherwise the
 * branch mission's. Show plays the win sound, sets time scale 0 and registers Escape. OK or Escape
 * hides the panel by recovering the time scale and removing the listener, and the out animation's
 * end deactivates it.
 */
using UnityEngine;

// The "mission complete" panel of UI_MissionRelate: the mission's name and OK.
public class UI_MissionSuccess : MonoInstance<UI_MissionSuccess>, UIBase {
	
	public UI_AnimationCtrl uiAnimationCtrl;
	
	public UIButton buttonOK;
	public UILabel  lMissionName;
	
	
	void Start () {
		UIEventListener.Get( buttonOK.gameObject ).onClick = ButtonOnClicked;
	}
	
	public void Show(UI_MissionRelate uiParent) {
		
		gameObject.SetActiveRecursively(true);
		
		// The current mission id for that kind, kept in GameDataSave, indexes the title table
		// directly.
		if (GameDataSave.ReceivedCurMissionMain)
			lMissionName.text = MissionString.MissionMainTitle[GameDataSave.MissionMainID];
		else
			lMissionName.text = MissionString.MissionBranchTitle[GameDataSave.MissionBranchID];
		
		EnableButtons();
		
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
		
		AudioController.GetInstance().PlaySound(AudioName.win);
		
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
		buttonOK.isEnabled = true;
	}
	
	public void DisableButtons() {
		buttonOK.isEnabled = false;
	}
	
	public void KeyEscapeClicked () {
		// Escape works only while OK is both active and enabled, and then behaves exactly like
		// clicking OK, sound included.
		if ( buttonOK.gameObject.active && buttonOK.isEnabled ) {
			ButtonOnClicked( buttonOK.gameObject );
		}
	}
	
	private void ButtonOnClicked(GameObject button) {
		AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
		Hide();
	}
}
