/*
 * Runs a dialog for downloading a game scene before entering it. UIDownloadPara carries the target
 * scene, its state and which caller opened the dialog. Show pauses time, resets to ReadyToDown and
 * pushes an Escape listener. Download moves to Downloading when the network is reachable, Update
 * polls GameSceneDownload until it reports finished, and Cancel returns to ReadyToDown. Enter
 * hides the dialog and, depending on the caller, either quits into the target scene or triggers
 * the main menu's start button.
 */
using UnityEngine;

// 界面准备参数
public class UIDownloadPara {

    // 游戏场景
    public GameScenes gameScenes;

    // 游戏场景
    public SceneState sceneState;

    // 哪个窗口召唤的
    public DownloadingCall whichCallMe;

    public UIDownloadPara(
        GameScenes _gameScenes, 
        SceneState _sceneState, 
        DownloadingCall _whichCallMe) {

            gameScenes = _gameScenes;

            sceneState = _sceneState;

            whichCallMe = _whichCallMe;
    }
}


/// <summary>
/// A three-state dialog whose state decides which buttons are visible and what Update does.
/// </summary>
public class UI_Downloading : MonoInstance<UI_Downloading>, UIBase {

    // 动画播放类
    public UI_AnimationCtrl uiAnimationCtrl;

    // 状态
    public enum DownloadingState {
        ReadyToDown,        // 准备下载
        Downloading,        // 下载中
        Fnished,            // 下载完成
    } 

    // 默认返回键
    public UIButton buttonBack;

    // 开始下载按钮
    public UIButton buttonDownload;

    // 取消下载按钮
    public UIButton buttonCancel;

    // 下载完成进入按钮
    public UIButton buttonEnter;

    // 进度精灵
    public UISprite spriteProgress;

    // 当前大小标签
    public UILabel lCurSize;

    // 总大小
    private float SumSize = 2.3f;

    // 下载参数
    private UIDownloadPara downloadParam;

    // 是否设置过大小
    private bool hasSetScale = false;

    // 当前状态
    DownloadingState curState = DownloadingState.ReadyToDown;

    void Start() {

        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonDownload.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonCancel.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonEnter.gameObject).onClick = ButtonOnClicked;

    }


    public void Show(object param) {
        // 设置
        downloadParam = (UIDownloadPara)param;

        GameCtrl.SetTimeScale(0);
        
        // 三围强制设置为1
        if (!hasSetScale) {
            // The scale is forced to one only on the first Show.
            transform.localScale = Vector3.one;
            hasSetScale = true;
        }

        // 设置激活
        gameObject.SetActiveRecursively(true);

        // Every Show starts from ReadyToDown and resets the progress display, even after a
        // finished download.
        SetCurState(DownloadingState.ReadyToDown);

        EnableButtons();

        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);

        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale
         , null
         , AnimationOutFinished);

    }

    void Update() {

        switch (curState) {

            case DownloadingState.ReadyToDown:

                break;

            case DownloadingState.Downloading:

                // 进度
                spriteProgress.fillAmount = GameSceneDownload.GetDownloadingProgress();
                // The size label is the total size times the progress. A fill of 0.4 gives 2.3 ×
                // 0.4 = 0.92, shown as "0.9MB".
                lCurSize.text = (SumSize * spriteProgress.fillAmount).ToString("#0.0") + "MB";

                // Progress is drawn before the finish check, so the last partial value is shown
                // for one frame before Fnished sets it to full.
                if (GameSceneDownload.GetDownloadingFinished()) {
                    SetCurState(DownloadingState.Fnished);
                }

                break;

            case DownloadingState.Fnished:

                break;

        }
    }

    public void Hide(object param) {

        DisableButtons();

        GameCtrl.RecoverTimeScale();

        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

        // 执行动画
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished() {

        gameObject.SetActiveRecursively(false);
    }

    // 设置当前状态
    public void SetCurState(DownloadingState state) {

        // The whole hierarchy is reactivated first, so each case hides only what it must.
        // ReadyToDown leaves back and download visible, Downloading leaves only cancel, and
        // Fnished leaves back and enter.
        curState = state;

        // 设置激活
        gameObject.SetActiveRecursively(true);

        switch (state) {

            case DownloadingState.ReadyToDown:

                // 设置下载按钮状态
                buttonCancel.gameObject.SetActiveRecursively(false);
                spriteProgress.fillAmount = 0;
                buttonEnter.gameObject.SetActiveRecursively(false);
                lCurSize.text = "0MB";
                break;

            case DownloadingState.Downloading:
                buttonBack.gameObject.SetActiveRecursively(false);
                buttonDownload.gameObject.SetActiveRecursively(false);
                buttonEnter.gameObject.SetActiveRecursively(false);
                break;

            case DownloadingState.Fnished:

                // 设置下载按钮状态
                buttonCancel.gameObject.SetActiveRecursively(false);
                buttonDownload.gameObject.SetActiveRecursively(false);
                spriteProgress.fillAmount = 1f;
                lCurSize.text = SumSize +"MB";
                break;
        }
    }

    // 外部调用函数启用按钮
    public void EnableButtons() {

        buttonBack.enabled = true;
        buttonDownload.enabled = true;
        buttonCancel.enabled = true;
        buttonEnter.enabled = true;
    }

    // 外部调用函数禁用按钮
    public void DisableButtons() {

        buttonBack.enabled = false;
        buttonDownload.enabled = false;
        buttonCancel.enabled = false;
        buttonEnter.enabled = false;
    }

    public void KeyEscapeClicked() {

        // The back button is hidden while downloading, so Escape is ignored then.
        if (buttonBack.gameObject.active) {

            ButtonOnClicked(buttonBack.gameObject);
       
        }

    }

    // 按钮点击事件
    void ButtonOnClicked(GameObject button) {

        if (button == buttonBack.gameObject) {

            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);

            Hide(null);

        } else if (button == buttonDownload.gameObject) {

            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);

            // With no network, a 3-second hint is shown and the state stays ReadyToDown.
            if (Application.internetReachability == NetworkReachability.NotReachable) {

                UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni("No Internet Connection!",3f);    
            
            } else {

                // Without a GameSceneDownload instance the click does nothing and the state is
                // unchanged.
                if (GameSceneDownload.GetInstance() != null) {
                    GameSceneDownload.GetInstance().LoadScene();

                    SetCurState(DownloadingState.Downloading);
                }
            }

        } else if (button == buttonCancel.gameObject) {

            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);

            GameSceneDownload.GetInstance().CancelDownloading();
            SetCurState(DownloadingState.ReadyToDown);

        } else if (button == buttonEnter.gameObject) {

            Hide(null);

            // Callers other than GamePlaying and MainMenu only hide the dialog.
            switch (downloadParam.whichCallMe) {

                case DownloadingCall.GamePlaying:

                    GameCtrl.GetInstance().Quit(downloadParam.gameScenes, downloadParam.sceneState);

                    break;

                case DownloadingCall.MainMenu:

                    UI_Manage.GetInstance().uiMainMenuCreator.ButtonStartClicked();

                    break;
            }
        }
    }

}
