/*
 * Exit confirmation: Yes plays a click, sends the exit hide message and asks Adunion4Unity to exit
 * the game.
 */
using UnityEngine;

// Back is "No".
public class UI_Exit : UI_Window<UI_Exit>
{
	public UIButton buttonYes;

	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_Exit_Hide; } }

	protected override void Start()
	{
		base.Start();
		UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
	}

	protected override void ButtonOnClicked(GameObject button)
	{
		if (button == buttonYes.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Exit_Hide, null);
			Adunion4Unity.Instance.ExitGame();
		}
		// The base runs for every button but acts only on back.
		base.ButtonOnClicked(button);
	}
}
