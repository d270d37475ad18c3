/*
 * Finds or creates the UI_DiedRecover singleton, adopting a direct child named "UI_DiedRecover" if
 * there is one and building "UIPrefab/UI_DiedRecover" otherwise, under a static lock. Calls are
 * forwarded only when the instance exists. When willDestroy is set, Hide deactivates the dialog at
 * once through AnimationOutFinished before destroying it, instead of waiting for the
 * out-animation.
 */
using UnityEngine;

public class UI_DiedRecover_Creator : MonoBehaviour, UIBase {
    public UICreator creator = new UICreator();

    private string prefabName = "UI_DiedRecover";
    private static object _lock = new object();

    public void Init() {

        lock (_lock) {
            gameObject.active = true;

            if (MonoInstance<UI_DiedRecover>.instance == null) {
                int childCount = transform.childCount;
                bool hasFound = false;

                for (int i = 0; i < childCount; i++) {
                    if (transform.GetChild(i).name.Equals(prefabName)) {
                        hasFound = true;
                        MonoInstance<UI_DiedRecover>.instance = transform.GetChild(i).GetComponent<UI_DiedRecover>();
                        break;
                    }
                }

                if (!hasFound) {
                    creator.createUI(transform, "UIPrefab/" + prefabName);
                }
            }
        }
    }

    public void Show(object param) {
        Init();
        MonoInstance<UI_DiedRecover>.instance.Show(param);
    }

    public void Hide(object param) {

        if (MonoInstance<UI_DiedRecover>.instance != null) {
            MonoInstance<UI_DiedRecover>.instance.Hide(param);
        }

        if (creator.willDestroy) {
            // Deactivates right away, because the UI is about to be destroyed before the
            // out-animation could finish.
            if (MonoInstance<UI_DiedRecover>.instance != null) {
                MonoInstance<UI_DiedRecover>.instance.AnimationOutFinished();
            }
            creator.destroyUI();
        }

        gameObject.active = true;
    }

    public void EnableButtons() {
        if (MonoInstance<UI_DiedRecover>.instance != null) {
            MonoInstance<UI_DiedRecover>.instance.EnableButtons();
        }
    }

    public void DisableButtons() {
        if (MonoInstance<UI_DiedRecover>.instance != null) {
            MonoInstance<UI_DiedRecover>.instance.DisableButtons();
        }
    }
}
