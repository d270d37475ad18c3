/*
 * First-time hint panel for insurance that pauses the game while it is shown. Show sets the time
 * scale to 0 and pushes an escape handler. The animated close ends in AnimationOutFinished, which
 * restores the time scale and pops the handler. Hide(true) deactivates at once without that step,
 * so it neither restores the time scale nor pops the handler.
 */
using UnityEngine;

public class UI_TwentyOneInsuranceHints : MonoInstance<UI_TwentyOneInsuranceHints>,
				UIBase
{
	public UI_AnimationCtrl uiAnimationCtrl = null;
	
	public UIButton buttonBack;
	public UIButton buttonGet;

	private bool hasSetScale = false;

	private void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonGet.gameObject).onClick = ButtonOnClicked;
	}
	
	public void Show()
	{
		GameCtrl.SetTimeScale(0);

		if (!hasSetScale)
		{
			// Scale is reset to one only on the first Show.
			transform.localScale = Vector3.one;
			
			hasSetScale = true;
		}

		gameObject.SetActiveRecursively(true);
		
		EnableButtons();
		
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
		
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
	}
	
	public void Hide(bool enforce)
	{
		if (enforce)
		{
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			uiAnimationCtrl.Hide(false);
		}
	}
	
	public void AnimationOutFinished()
	{
		GameCtrl.RecoverTimeScale();
		
		gameObject.SetActiveRecursively(false);
		
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
	}
	
	public void EnableButtons()
	{
		buttonBack.isEnabled = true;
		buttonGet.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonBack.isEnabled = false;
		buttonGet.isEnabled = false;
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
		// Both buttons simply close the panel through the animated path.
		if (button == buttonBack.gameObject ||
			button == buttonGet.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			
			Hide(false);
		}
	}
}
