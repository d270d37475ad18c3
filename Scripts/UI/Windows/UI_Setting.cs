/*
 * Settings window with a Credits button besides back.
 */
using UnityEngine;

public class UI_Setting : UI_Window<UI_Setting>
{
	public UIButton buttonCredits;

	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_Setting_Hide; } }

	protected override void Start()
	{
		base.Start();
		// Credits shares the one click handler with back, which base.Start sets up.
		UIEventListener.Get(buttonCredits.gameObject).onClick = ButtonOnClicked;
	}

	// The credits end by showing the main menu again (UI_Credits, UIWindows.UISetting).
	protected override void ButtonOnClicked(GameObject button)
	{
		if (button == buttonCredits.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			// Settings and the main menu hide before the credits show, and the credits are told
			// that UISetting opened them.
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Setting_Hide, null);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Hide, null);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Credits_Show, UIWindows.UISetting);
		}
		base.ButtonOnClicked(button);
	}
}
