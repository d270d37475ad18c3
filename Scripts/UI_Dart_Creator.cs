/*
 * Finds or creates the UI_Dart singleton and forwards calls to it. Init activates this object. If
 * MonoInstance<UI_Dart>.instance is unset, it first adopts a direct child named "UI_Dart"; failing
 * that, it asks the UICreator to build "UIPrefab/UI_Dart" under this transform. Every other method
 * passes the call on only when the instance exists, and the getters return fixed defaults
 * otherwise.
 */
using UnityEngine;

public class UI_Dart_Creator : MonoBehaviour, UIBase {
    public UICreator creator = new UICreator();

    private string prefabName = "UI_Dart";
    /// <summary>
    /// A static lock, so Init runs one at a time across all instances of this creator.
    /// </summary>
    private static object _lock = new object();

    public void Init() {

        lock (_lock) {
            gameObject.active = true;

            // An existing child copy is reused before any new prefab is created.
            if (MonoInstance<UI_Dart>.instance == null) {
                int childCount = transform.childCount;
                bool hasFound = false;

                for (int i = 0; i < childCount; i++) {
                    if (transform.GetChild(i).name.Equals(prefabName)) {
                        hasFound = true;
                        MonoInstance<UI_Dart>.instance = transform.GetChild(i).GetComponent<UI_Dart>();
                        break;
                    }
                }

                if (!hasFound) {
                    // Show calls into the instance right after Init with no null check.
                    creator.createUI(transform, "UIPrefab/" + prefabName);
                }
            }
        }
    }

    public void Show(object param) {
        Init();
        MonoInstance<UI_Dart>.instance.Show(param);
    }

    /// <summary>
    /// The instance is hidden first, and the UI is destroyed only when willDestroy is set. This
    /// object is reactivated in both cases.
    /// </summary>
    public void Hide(object param) {
        if (MonoInstance<UI_Dart>.instance != null) {
            MonoInstance<UI_Dart>.instance.Hide(param);
        }

        if (creator.willDestroy) {
            creator.destroyUI();
        }

        gameObject.active = true;
    }

    public void EnableButtons() {
        if (MonoInstance<UI_Dart>.instance != null) {
            MonoInstance<UI_Dart>.instance.EnableButtons();
        }
    }

    public void DisableButtons() {
        if (MonoInstance<UI_Dart>.instance != null) {
            MonoInstance<UI_Dart>.instance.DisableButtons();
        }
    }

    // 获得下注的金额
    public int GetBetNumber() {

        if (MonoInstance<UI_Dart>.instance != null) {
            return MonoInstance<UI_Dart>.instance.GetBetNumber();
        }

        // Without an instance the bet amount reads as 0.
        return 0;
    }

    // 获得下注的类型
    public PriceType GetBetType() {

        if (MonoInstance<UI_Dart>.instance != null) {
            return MonoInstance<UI_Dart>.instance.GetBetType();
        }

        // Without an instance the bet type defaults to Gold.
        return PriceType.Gold;
    }

    // 获得玩家数目
    public int GetPlayerNumber() {

        if (MonoInstance<UI_Dart>.instance != null) {
            return MonoInstance<UI_Dart>.instance.GetPlayerNumber();
        }

        // Without an instance the player count defaults to one.
        return 1;
    }

    // 显示射饯轮数
    public void ShowShootingRound() {

        if (MonoInstance<UI_Dart>.instance != null) {
            MonoInstance<UI_Dart>.instance.ShowShootingRound();
        }
    }

    // 更新射击状态
    public void UpdateShootingScore() {

        if (MonoInstance<UI_Dart>.instance != null) {
            // Forwards to UpdateShootingState on the instance.
            MonoInstance<UI_Dart>.instance.UpdateShootingState();
        }
    }

    // 显示当前射击的分数
    public void ShowCurrentScore() {

        if (MonoInstance<UI_Dart>.instance != null) {
            MonoInstance<UI_Dart>.instance.ShowCurrentScore();
        }
    }

    // 显示本轮的分数
    public void ShowRoundScore() {

        if (MonoInstance<UI_Dart>.instance != null) {
            MonoInstance<UI_Dart>.instance.ShowRoundScore();
        }
    }

    // 设置当前窗口
    public void SetCurrentWindow(DartWindows window, UIWindows whichCallMe) {

        if (MonoInstance<UI_Dart>.instance != null) {
            MonoInstance<UI_Dart>.instance.SetCurrentWindow(window, whichCallMe);
        }
    }
}
