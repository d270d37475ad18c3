/*
 * Runs the dart game's in-play panel, which shows the round number and each player's throws and
 * remaining score. Show sets the time scale to 1, activates and enables the panel, hides the
 * give-up dialog, hides the blue panel in single-player games, and then refreshes the labels. The
 * back button, or Escape through KeyEscapeClicked, pauses time, disables buttons and opens the
 * give-up dialog, which reports back through UIGiveUpButton. OnPress and OnDrag copy touch state
 * into InputPool's static fields for other code to read.
 */
using UnityEngine;

public class UI_DartShooting : MonoBehaviour {

    // 飞镖UI
    private UI_Dart uiDart;

    // 认输判定
    public UI_DartGiveUp uiGiveUp;

    // 后退按钮
    public UIButton buttonBack;

    // 玩家1
    public UI_DartShootingPlayer uiRedPlayer;

    // 玩家2
    public UI_DartShootingPlayer uiBluePlayer;

    // 轮数
    public UILabel lRound;

    // 按钮能否用
    private bool buttonEnable = true;

    void Start() {

        // Only the back button is wired here, and KeyEscapeClicked reaches the same handler.
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
    }

    void Update() {

        if (!buttonEnable) { return; }
    }

    public void Show(UI_Dart _uiSP) {

        GameCtrl.SetTimeScale(1);

        uiDart = _uiSP;
      
        gameObject.SetActiveRecursively(true);

        EnableButtons();

        uiGiveUp.Hide(true);

        // The blue panel stays hidden in single-player games, and UpdateState also skips
        // refreshing it.
        if (!DartCtrl.IsDoublePlayer()) {
            uiBluePlayer.Hide();
        }

        UpdateState();
    }

    public void Hide() {

        GameCtrl.SetTimeScale(0);

        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons() {

        buttonEnable = true;
        buttonBack.isEnabled = true;

        uiGiveUp.EnableButtons();
    }

    public void DisableButtons() {

        buttonEnable = false;
        buttonBack.isEnabled = false;

        uiGiveUp.DisableButtons();
    }

    public void KeyEscapeClicked() {

        // Escape acts only while the back button object is active.
        if (buttonBack.gameObject.active) {

            ButtonOnClicked(buttonBack.gameObject);

        }
    }

    void ButtonOnClicked(GameObject button) {

        if (button == buttonBack.gameObject) {

            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);

            if (!GameDataSave.HasPlayedDartTutorial) {
                UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.FinishedAll);
            }
			
			// Time is paused and buttons are disabled before the dialog opens. UIGiveUpButton sets
			// the time scale back to 1 on either answer.
			GameCtrl.SetTimeScale(0);
            DisableButtons();
            uiGiveUp.Show(this);
        }
    }

    // 点击认输按钮
    public void UIGiveUpButton(SelectedButton button) {

        // On Yes, buttons stay disabled and the rest is handed to GameCtrl.DartGameGiveUp. On No,
        // the dialog is hidden and buttons are re-enabled.
        if (button == SelectedButton.Yes) {

            GameCtrl.SetTimeScale(1f);

            GameCtrl.GetInstance().DartGameGiveUp();


        } else if (button == SelectedButton.No) {

            GameCtrl.SetTimeScale(1f);
            uiGiveUp.Hide(false);
            EnableButtons();

        }
    }

    // 更改状态
    public void UpdateState() {

        // For example, a currentRound of 3 shows "Round 3".
        lRound.text = "Round " + DartCtrl.currentRound;

        uiRedPlayer.UpdateState(TeamColor.Red);

        if (DartCtrl.IsDoublePlayer()) {
            uiBluePlayer.UpdateState(TeamColor.Blue);
        }
    }

    public void OnDrag(Vector2 delta) {

        if (UICamera.currentTouch != null) {
            InputPool.TouchScreenPos = UICamera.currentTouch.pos;
        }
    }

    // 当按钮被按下激活
    public void OnPress(bool press) {

        // A press sets the begin and screen flags and clears the end flag, and a release does the
        // reverse. The position is copied only when a current touch exists.
        if (press) {

            InputPool.IsTouchBegin = true;

            InputPool.IsTouchScreen = true;

            InputPool.IsTouchEnd = false;

            if (UICamera.currentTouch != null) {
                InputPool.TouchScreenPos = UICamera.currentTouch.pos;
            }

        } else {

            InputPool.IsTouchBegin = false;

            InputPool.IsTouchScreen = false;

            InputPool.IsTouchEnd = true;

            if (UICamera.currentTouch != null) {
                InputPool.TouchScreenPos = UICamera.currentTouch.pos;
            }
        }

    }
}
