/*
 * Confirms giving up the twenty-one game in the same way as the dart give-up dialog. Show displays
 * a full-screen ad, animates in and pushes its Escape listener, and Hide pops it, so each Show
 * pairs with one Hide. Escape counts as No, and both answers go to the UI_TwentyOnePlaying passed
 * to Show.
 */
using UnityEngine;

public class UI_TwentyOneGiveUp : MonoBehaviour
{	
	public UI_AnimationCtrl uiAnimationCtrl = null;
	
	private UI_TwentyOnePlaying uiPlaying = null;

	public UIButton buttonYes;
	public UIButton buttonNo;

	private void Start()
	{
		UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonNo.gameObject).onClick = ButtonOnClicked;
	}

	public void Show(UI_TwentyOnePlaying _uiSP)
	{
		Adunion4Unity.Instance.ShowFullScreenAd("17");

		// Must be set by Show before any button click, since both answers call into it.
		uiPlaying = _uiSP;

		gameObject.SetActiveRecursively(true);

		EnableButtons();

		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);


		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
	}

	public void KeyEscapeClicked()
	{
		// Escape acts only while the dialog is active.
		if (gameObject.active)
			ButtonOnClicked(buttonNo.gameObject);
	}	
	
	public void Hide(bool enforce)
	{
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
		buttonYes.isEnabled = true;
		buttonNo.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonYes.isEnabled = false;
		buttonNo.isEnabled = false;
	}
	
	private void ButtonOnClicked(GameObject button)
	{
		if (button == buttonYes.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			uiPlaying.UIGiveUpButton(SelectedButton.Yes);
		}
		else if (button == buttonNo.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			uiPlaying.UIGiveUpButton(SelectedButton.No);
		}
	}
}
