/*
 * Runs a character window that has only a back button. Show remembers the caller when one is
 * given, registers Escape and fades in. Back or Escape plays the close sound and sends
 * UMM_Character_Hide through UI_Manage. It reopens the main menu only when the main menu was the
 * caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Character : MonoInstance<UI_Character>, UIBase
{
    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonBack;
    public List<Transform> animalItems = new List<Transform>();

    private UIWindows whichCallMe;

    void Start()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(object param)
    {
        if (param != null)
        {
            // A null param keeps the caller from the previous Show. Any other param must be a
            // UIWindows value.
            whichCallMe = (UIWindows)param;
        }
        gameObject.SetActiveRecursively(true);
        EnableButtons();
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
        uiAnimationCtrl.Show(UIAnimationType.Alpha, null, AnimationOutFinished);
    }

    public void Hide(object param)
    {
        DisableButtons();
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        // Hide only starts the fade; AnimationOutFinished, passed to Show as the out callback,
        // deactivates the panel.
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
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
        ButtonOnClicked(buttonBack.gameObject);
    }

    private void ButtonOnClicked(GameObject button)
    {
        AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Character_Hide, null);
        if (whichCallMe == UIWindows.MainMenu)
        {
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Show, null);
        }
    }
}
