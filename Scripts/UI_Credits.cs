/*
 * Runs the credits window: Show fades it in and starts a position animation that scrolls the text,
 * and the window closes either when that scroll calls WordsShowingFinished or when Back or Escape
 * is used. Both exits call Hide, which pops the Escape listener that Show pushed. They then route
 * on the caller saved by Show: a playing session gets a credit-skip game-finish message, and the
 * settings screen gets the main menu back.
 */
using UnityEngine;

public class UI_Credits : MonoInstance<UI_Credits>, UIBase
{
	public UI_AnimationCtrl uiAnimationCtrl;
	public UI_AnimationCtrl uiMoveCtrl;
	public UIButton buttonBack;
	private UIWindows whichCallMe;
	/// <summary>
	/// Set on the first Show, so the scale is forced to one only once.
	/// </summary>
	private bool hasSetScale = false;
	
	
	private void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick	 	= ButtonOnClicked;
	}
	
	
	public void Show(object param)
	{
		if (!hasSetScale)
		{
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}
		
		// The param must be a boxed UIWindows; any other type, or null, throws at this cast.
		this.whichCallMe	= (UIWindows)param;
		gameObject.SetActiveRecursively(true);
		EnableButtons();
		
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
		
		// AnimationOutFinished goes to the fade control and WordsShowingFinished to the move
		// control, which is re-enabled here because Hide disabled it.
		uiAnimationCtrl.Show(UIAnimationType.Alpha, null, AnimationOutFinished);
		uiMoveCtrl.enabled	= true;
		uiMoveCtrl.Show(UIAnimationType.Position, WordsShowingFinished, null);
	}
	
	
	public void Hide(object param)
	{
		DisableButtons();
		
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		
		uiMoveCtrl.enabled	= false;	// the words ending now must not close it again
		uiAnimationCtrl.Hide();
	}
	
	
	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	
	public void WordsShowingFinished()
	{
		Hide(null);
		
		// Where it is from
		switch (whichCallMe)
		{
		case UIWindows.PlayingUI:
			if (GameCtrl.GetInstance() != null)
			{
				MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().gameCtrlEntity.ID(), FSMMessageType.GameFinish_CreditSkip);
			}
			break;
		case UIWindows.UISetting:
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Show, null);
			break;
		}
	}
	
	
	public void EnableButtons()
	{
		buttonBack.enabled	= true;
	}
	
	
	public void DisableButtons()
	{
		buttonBack.enabled	= false;
	}
	
	
	public void KeyEscapeClicked()
	{
		if (buttonBack.gameObject.active)	ButtonOnClicked(buttonBack.gameObject);
	}
	
	
	private void ButtonOnClicked(GameObject button)
	{
		if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			
			Hide(null);
		
			// Where it is from
			switch (whichCallMe)
			{
			case UIWindows.PlayingUI:
				if (GameCtrl.GetInstance() != null)
				{
					MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().gameCtrlEntity.ID(), FSMMessageType.GameFinish_CreditSkip);
				}
				break;
			case UIWindows.UISetting:
				UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Show, null);
				break;
			}
		}
	}
}
