/*
 * Runs the achievement window. Showing it pauses game time, fills a pooled list of item views
 * sorted by state, enables input and plays an open animation. Hiding reverses each step and
 * refreshes the main menu and pause screens. The window's object is switched off only when the
 * close animation's out callback fires. The back button and the escape key both send a hide
 * message to the UI manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Achievement : MonoInstance<UI_Achievement>, UIBase
{
    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonBack;
    public UIScrollView uiScrollView;
    public UIGrid uiGrid;
    public GameObject ItemPrefab;

    public List<UI_Achievement_Item> achievementItem = new List<UI_Achievement_Item>();
    private UIWindows whichCallMe;
    bool hasSetScale = false;
    void Start()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
    }

    public void InitScale()
    {
        // hasSetScale limits the reset to the first call, so later shows leave the scale to the
        // open animation.
        if (!hasSetScale)
        {
            transform.localScale = Vector3.one;
            hasSetScale = true;
        }
    }

    public void Show(object param)
    {
        Adunion4Unity.Instance.ShowFullScreenAd("23");
          
        InitScale();
        // Game time stays frozen while the window is open; Hide restores it through
        // RecoverTimeScale.
        GameCtrl.SetTimeScale(0);
        gameObject.SetActiveRecursively(true);
        if (param != null)
        {
            // When param is given, it must be a UIWindows value; here it is only stored.
            whichCallMe = (UIWindows)param;
        }

        CreateItems();

        EnableButtons();

        // The listener is pushed on show and popped in Hide, so escape reaches this window only
        // while it is open.
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
        // The in callback shows the feature view once the open animation ends; the out callback
        // switches the whole window off.
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, WatingToShowFeatureView, AnimationOutFinished);
    }

    public void WatingToShowFeatureView()
    {
        AndroidUnityInteract.showFeatureView(AndroidUnityInteract.FeatureViewPosType.MIDDLE);
    }

    public void Hide(object param)
    {
        // The feature view stays up while the pause screen is showing.
        if (!UI_Manage.GetInstance().uiPauseCreator.IsShowing())
        {
            AndroidUnityInteract.hideFeatureView();
        }

        DisableButtons();
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        GameCtrl.RecoverTimeScale();
        UI_Manage.GetInstance().uiMainMenuCreator.UpdateAchievementPoint();
        UI_Manage.GetInstance().uiPauseCreator.UpdateState();
        // Passing false stops the animation controller from switching itself off;
        // AnimationOutFinished does that through the out callback registered in Show.
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void KeyEscapeClicked()
    {
        if (buttonBack.gameObject.active)
        {
            ButtonOnClicked(buttonBack.gameObject);
        }
    }

    /// <summary>
    /// Grows or shrinks the pooled item list to ACHIEVEMENT_TYPE_NUM, then shows the items in
    /// order: rewardable first, then unfinished, then completed. For example, with 3 pooled and 5
    /// needed, two are instantiated; with 7 pooled, items 6 and 5 are destroyed from the end.
    /// </summary>
    private void CreateItems()
    {
        int allNum = AchievementLoader.ACHIEVEMENT_TYPE_NUM;
        GameObject go = null;
        int oldNum = achievementItem.Count;
        if (oldNum < allNum)
        {
            for (int i = oldNum; i < allNum; i++)
            {
                go = Instantiate(ItemPrefab) as GameObject;
                achievementItem.Add(go.GetComponent<UI_Achievement_Item>());
                go.transform.parent = uiGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
        }
        else
        {
            // The loop walks down from the end so that RemoveAt does not shift the indices still
            // to visit.
            for (int i = oldNum - 1; i > allNum - 1; i--)
            {
                GameObject tempObj = achievementItem[i].gameObject;
                achievementItem.RemoveAt(i);
                DestroyImmediate(tempObj);
            }
        }
        List<int> canReward = new List<int>();
        List<int> notFinish = new List<int>();
        List<int> complete = new List<int>();
        for (int i = 0; i < allNum; i++)
        {
            AchievementState curType = AchievementLoader.GetAchievementState(i);
            switch (curType)
            {
                case AchievementState.NotFinish:
                    notFinish.Add(i);
                    break;
                case AchievementState.CanReward:
                    canReward.Add(i);
                    break;
                case AchievementState.Complete:
                    complete.Add(i);
                    break;
            }
        }
        List<int> sortedIndex = new List<int>();
        sortedIndex.AddRange(canReward);
        sortedIndex.AddRange(notFinish);
        sortedIndex.AddRange(complete);
        for (int i = 0; i < sortedIndex.Count; i++)
        {
            // Slot i shows achievement sortedIndex[i], so the slot order follows the sort and not
            // the achievement ids.
            achievementItem[i].Show(this, sortedIndex[i]);
        }
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
        // The position is reset again one frame later; a null yield still resumes while time scale
        // is 0.
        StartCoroutine(ScrollToFirstItem());
    }

    private IEnumerator ScrollToFirstItem()
    {
        yield return null;
        uiScrollView.ResetPosition();
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonBack.gameObject)
        {
            Adunion4Unity.Instance.showMainMenuIcon();
           
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
            // Closing goes through a UI manager message instead of a direct call to Hide.
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Achievement_Hide, null);
        }
    }

    public void UpdateState()
    {
        // The refresh is skipped while the window is inactive.
        if (!gameObject.active)
        {
            return;
        }
        for (int i = 0; i < achievementItem.Count; i++)
        {
            achievementItem[i].UpdateState();
        }
    }

    public void EnableButtons()
    {
        buttonBack.isEnabled = true;
        // Only enabling touches the shared common buttons; DisableButtons leaves them as they are.
        UI_Manage.GetInstance().uiCommon.EnableButtons();
        for (int i = 0; i < achievementItem.Count; i++)
        {
            achievementItem[i].EnableButtons();
        }
    }

    public void DisableButtons()
    {
        buttonBack.isEnabled = false;
        for (int i = 0; i < achievementItem.Count; i++)
        {
            achievementItem[i].DisableButtons();
        }
    }

    /// <summary>
    /// Opens the store for gems or gold, with Achievement as the window to return to.
    /// </summary>
    private void CommonButtonClicked(UICommonButtons button)
    {
        switch (button)
        {
            case UICommonButtons.GemAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.Achievement));
                break;
            case UICommonButtons.GoldAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.Achievement));
                break;
        }
    }
}
