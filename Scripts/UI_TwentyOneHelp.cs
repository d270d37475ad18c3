/*
 * Help panel for the blackjack entry screen, opened and closed with an animation. The escape
 * handler is pushed on Show and popped only when the out animation finishes, so escape keeps
 * closing the panel until it is gone. Back and escape both start that out animation.
 */
using UnityEngine;

public class UI_TwentyOneHelp : MonoBehaviour
{
	public UI_AnimationCtrl uiAnimationCtrl = null;

	public UIButton buttonBack;
	
	private void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		
		EnableButtons();

		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);

		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
	}
	
	public void Hide()
	{
		uiAnimationCtrl.Hide(false);
	}
	
	public void AnimationOutFinished()
	{
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

		gameObject.SetActiveRecursively(false);
	}

	public void EnableButtons()
	{
		buttonBack.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonBack.isEnabled = false;
	}
	
	public void KeyEscapeClicked()
	{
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
			
			Hide();
		}
	}
}
