/*
 * Generic base keyed by the concrete window type through MonoInstance. Each subclass supplies
 * HideMessage and extends Start, Show, Hide, EnableButtons or ButtonOnClicked, calling base. Show
 * and Hide set isShowing first, and subclasses read it to act only while shown.
 */
using UnityEngine;

// What the windows here share: the view shows and hides through UI_AnimationCtrl, the window listens to escape
// while shown, its buttons are enabled with it, and back sends the window's hide message.
public abstract class UI_Window<T> : MonoInstance<T>, UIBase where T : MonoBehaviour
{
	public UI_AnimationCtrl uiAnimationCtrl;
	public UIButton buttonBack;
	protected bool isShowing = false;

	protected abstract UI_Manage_Message HideMessage { get; }

	protected virtual void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
	}

	public virtual void Show(object param)
	{
		isShowing = true;
		gameObject.SetActiveRecursively(true);
		EnableButtons();
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
		// AnimationOutFinished, handed in here, deactivates the whole window when it is called.
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
	}

	public virtual void Hide(object param)
	{
		isShowing = false;
		DisableButtons();
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		uiAnimationCtrl.Hide(false);
	}

	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}

	public virtual void EnableButtons()
	{
		SetButtons(true);
	}

	public void DisableButtons()
	{
		SetButtons(false);
	}

	private void SetButtons(bool enable)
	{
		// Passing true includes inactive children, so buttons under hidden parts are toggled too.
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
		{
			button.isEnabled = enable;
		}
	}

	public void KeyEscapeClicked()
	{
		if (buttonBack.gameObject.active)
		{
			ButtonOnClicked(buttonBack.gameObject);
		}
	}

	protected virtual void ButtonOnClicked(GameObject button)
	{
		if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			// Hiding goes through UI_Manage with the subclass's message rather than calling Hide
			// here.
			UI_Manage.GetInstance().HandleMessage(HideMessage, null);
		}
	}
}
