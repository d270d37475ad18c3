/*
 * Entry screen of the blackjack mini game, with back, play and help buttons. Show stores the
 * owning UI_TwentyOne, hides the help panel and plays the in animation. When that animation
 * finishes, the help panel opens on its own if the saved flag has not been set yet. Back tears the
 * screen down and hands control to the game controller; Play asks the game controller to start a
 * round.
 */
using UnityEngine;

public class UI_TwentyOneEnter : MonoBehaviour
{
	public UI_AnimationCtrl uiAnimationCtrl = null;

	private UI_TwentyOne uiTwentyOne = null;

	public UI_TwentyOneHelp uiHelp = null;
	
	public UIButton buttonBack;
	public UIButton buttonPlay;
	public UIButton buttonHelp;
	
	private void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonHelp.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonPlay.gameObject).onClick = ButtonOnClicked;
	}
	
	public void Show(UI_TwentyOne _uiSP)
	{
		uiTwentyOne = _uiSP;
		
		gameObject.SetActiveRecursively(true);
		
		EnableButtons();

		uiHelp.gameObject.SetActiveRecursively(false);

		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, AnimationInFinished, AnimationOutFinished);
	}

	public void AnimationInFinished()
	{
		// The flag is set only after the help has opened, so later shows skip the automatic help.
		if (!GameDataSave.HasShow21Help)
		{
			ButtonOnClicked(buttonHelp.gameObject);

			GameDataSave.HasShow21Help = true;
		}
	}

	public void Hide(object param)
	{
		uiAnimationCtrl.Hide(false);
	}

	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons()
	{
		buttonBack.isEnabled = true;
		buttonPlay.isEnabled = true;
		buttonHelp.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonBack.isEnabled = false;
		buttonPlay.isEnabled = false;
		buttonHelp.isEnabled = false;
	}
	
	public void KeyEscapeClicked()
	{
		// Escape acts as Back only while the back button's object is active.
		if (buttonBack.gameObject.active)
		{
			ButtonOnClicked(buttonBack.gameObject);
		}
	}
	
	private void ButtonOnClicked(GameObject button)
	{
		if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_TwentyOne_Hide, null);
			
			UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);

			// The caller recorded in uiPara decides the extra cleanup: when the screen was opened
			// from the playing UI, that UI's common display and buttons are restored before
			// leaving.
			UIWindows whichCall = uiTwentyOne.uiPara.whichCallMe;
			if (whichCall == UIWindows.PlayingUI)
			{
				UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
				UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
			}

			GameCtrl.GetInstance().TwentyOneGameOverLeave();
		}
		else if (button == buttonPlay.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			GameCtrl.GetInstance().AcceptTwentyOneGame();

			AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_play);
		}
		else if (button == buttonHelp.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			uiHelp.Show();
		}
	}
}
