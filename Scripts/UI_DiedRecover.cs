/*
 * Runs the death and revive dialog. Show requests a full-screen ad, stores the calling window,
 * pauses time, sets the revive price to free or paid through UpdateSate, plays the in-animation
 * and pushes an Escape listener. It also starts a 0.2 s regulator that Update uses to poll
 * rewarded-ad readiness. The rest button sends the player back to the Bar scene. The continue
 * button charges gems or gold, or uses a free revive, and the ads button plays a video whose
 * callback revives. Store opens the weapon shop. Hide pops the listener and plays the
 * out-animation, whose callback deactivates the object.
 */
using System;
using UnityEngine;

public class UI_DiedRecover : MonoInstance<UI_DiedRecover>, UIBase {
    #region 成员变量

    // 动画播放类
    public UI_AnimationCtrl uiAnimationCtrl;

    // 休息一下按钮
    public UIButton buttonRest;

    // 继续按钮
    public UIButton buttonContinue;

    // 商店按钮
    public UIButton buttonStore;

    // 描述标签1
    public UILabel LabelDescribe1;
    // 描述标签2
    public UILabel LabelDescribe2;

    // 金额消耗
    public GameObject objectMoneyCost;
    public UISprite spriteMoney;
    public UILabel labelMoney;

    // 免费
    public GameObject objectFree;
    public UILabel lFreeTime;

    // 免费看广告接钮
    public UIButton btUnityAds;
    public UISprite sUnityAds;

    // 价钱类型
    private PriceType priceType;

    // 金额
    private int price = 5;

    // 从哪窗口调用的
    private UIWindows whichCallMe;

    // 时间规制
    FlexibleRealTimeRegulator m_tTimeRegular = new FlexibleRealTimeRegulator();

    /// <summary>
    /// The count is static, so it carries across dialog openings. The 1st and 2nd ads show the
    /// small full-screen ad. On the 3rd, the special offer is shown if allowed and the count resets
    /// to 0; otherwise the count keeps rising and the small ad is shown.
    /// </summary>
    private static int HasShowFullScreenTimes = 0;  //控制死亡复活界面显示小广告次数，第二次显示时候不继续显示，而是弹出限量优惠界面。

    /// <summary>
    /// Cached readiness, so the button sprites change only when readiness flips.
    /// </summary>
    private bool isUnityAdsReady;  //标记UnityAds视频是否准备好了

    #endregion

    #region 系统函数

    void Start() {

        UIEventListener.Get(buttonRest.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonContinue.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonStore.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(btUnityAds.gameObject).onClick = ButtonOnClicked;
    }

    void Update() {

        // Readiness is polled once per elapsed period instead of every frame.
        if (m_tTimeRegular.IsTimeEnd()) {

            m_tTimeRegular.ReEnableRegulator();

            UpdateUnityAdsButton();
        }
    }

    #endregion

    #region 公开函数

    // 外部调用函数
    public void EnableButtons() {

		buttonRest.isEnabled = true;
        buttonContinue.isEnabled = true;
        buttonStore.isEnabled = true;
        btUnityAds.isEnabled = true;
    }

    // 外部调用函数禁用按钮
    public void DisableButtons() {
		
        buttonRest.isEnabled = false;
        buttonContinue.isEnabled = false;
        buttonStore.isEnabled = false;
        btUnityAds.isEnabled = false;
    }

    // 展示窗口
    public void Show(object param) {
        Adunion4Unity.Instance.ShowFullScreenAd("25");
        // The param must be a UIWindows value, or the cast throws.
        whichCallMe = (UIWindows)param;

        // 暂停
        GameCtrl.SetTimeScale(0);

        // 设置激活
      	gameObject.SetActiveRecursively(true);

        // 按钮生效
        EnableButtons();

        // 更新状态
        UpdateSate();

        // 执行动画
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale
            , WaitingShowAds
            , AnimationOutFinished
           );

        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);

        m_tTimeRegular.ResetPeriodTime(0.2f);

        // The ads button starts grey and Update switches it on once an ad is ready.
        isUnityAdsReady = false;
        SetUnityAdsButtonState(false);
    }

    public void KeyEscapeClicked() {

        // Escape only closes a showing small full-screen ad; it never closes this dialog.
        if (AndroidUnityInteract.isFullScreenSmallShowing()) {
            AndroidUnityInteract.hideFullScreenSmall();
        }

    }

    public void WaitingShowAds() {

        // No ads are shown when the dialog was opened from the shop, or during a mission.
        if (whichCallMe == UIWindows.Shop) {
            return;
        }

        if (!MissionCtrl.IsInMission() && AndroidUnityInteract.CanShowFullScreen()) {

            HasShowFullScreenTimes++;

            if (HasShowFullScreenTimes < 3) {

                AndroidUnityInteract.showFullScreenSmall();

            } else if (LimitedOfferLoader.CanShowSpecialOffer()) {

                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SpecialOffer_Show, UIWindows.UIDieRecover);

                HasShowFullScreenTimes = 0;

            } else {

                AndroidUnityInteract.showFullScreenSmall();

            }
        }
    }

    // 隐藏窗口
    public void Hide(object param) {

        DisableButtons();

        // Deactivation is left to AnimationOutFinished, run by the out-animation.
        GameCtrl.RecoverTimeScale();


        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

        // 执行动画
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished() {

        gameObject.SetActiveRecursively(false);
    }


    // 按钮点击事件
    void ButtonOnClicked(GameObject button) {

        if (button == buttonStore.gameObject) {

            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);

            // Swaps the environment music for the main theme, hides this dialog, then opens the
            // weapon shop with this dialog as the caller.
            AudioController.GetInstance().ClearMusic(AudioName.env);

            AudioController.GetInstance().PlaySound(AudioName.music_main, 1);

            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_DiedRecover_Hide, null);
			  
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Show, new ShopParam(ShopWindow.Weapon, UIWindows.UIDieRecover));

        } else if (button == buttonRest.gameObject) {

            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);

            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_DiedRecover_Hide, null);
            // Rest path: resumes time, sets blood to 10, clears the mission, flags the revival
            // effect, then quits to the Bar scene.
            GameCtrl.SetTimeScale(1);

            // 血恢复到10
            MyPlayerLoader.GetMyPlayerRealtimeData().current_blood = 10;

            // 回到副本入口
            MissionCtrl.GetInstance().MissionFailedClear();

            // 放置死亡震动动画
            GameDataSave.ShouldRevival = true;

            GameCtrl.GetInstance().Quit(GameScenes.Bar, SceneState.ForFighting);

        } else if (button == buttonContinue.gameObject) {

            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);

            // If the player cannot afford the price, the store opens and the method returns,
            // leaving the dialog open without reviving. For example, price 5 with 3 gems opens the
            // gem store. A free price of 0 always passes and deducts nothing.
            switch (priceType) {

                case PriceType.Gem:

                    if (GameDataSave.Gem < price) {
                        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.UIDieRecover));
                        return;
                    }

                    GameDataSave.AddGem(-price);

                    break;

                case PriceType.Gold:

                    if (GameDataSave.Gold < price) {
                        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.UIDieRecover));
                        return;
                    }

                    GameDataSave.AddGold(-price);

                    break;

            }

            // 减少免费次数
            if(price <= 0){
                 GameDataSave.FreeRevivalTimesToday += 1;
            }

            ContinueGame();

        } else if (button == btUnityAds.gameObject) {    // UnityAds button

            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);

            // A click while no ad is ready does nothing. On success, UnityAdsPlayedSuccessed
            // revives.
            if (AndroidUnityInteract.IsUnityAdsReady()) {

                AndroidUnityInteract.ShowUnityAds(UnityAdsPlayedSuccessed);
            }

        }
    }

    void ContinueGame() {
        MyPlayerRealtimeData m_dMyPlayerRealtimeData = MyPlayerLoader.GetMyPlayerRealtimeData();

        // Restores blood to its maximum, refreshes the HUD, hides the dialog and then tells the
        // controlled player's state machine that recovery succeeded.
        m_dMyPlayerRealtimeData.current_blood= m_dMyPlayerRealtimeData.max_blood;

        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateBlood();
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();

        // 发送继续消息
        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_DiedRecover_Hide, null);
        MessageDispatcher.Instance.DispatchMsg(0, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_RecoverSuccess);
    }


    // 更新状态
    void UpdateSate() {

        LabelDescribe1.gameObject.SetActiveRecursively(false);
        LabelDescribe2.gameObject.SetActiveRecursively(false);

        objectMoneyCost.SetActiveRecursively(false);
        objectFree.SetActiveRecursively(false);

        //是否有免费
        bool hasFree = false;

        //一天几次免费后复活
        int FreeRevivalTimesPerDay = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.FreeContinueTimes;

        if (FreeRevivalTimesPerDay > 0) {

            // On a new day the date is stored, the count is reset and the revive is free. On the
            // same day it is free while the used count is below the allowance. For example, with
            // an allowance of 2 and 1 used, it is free and shows "x1".
            if (GameDataSave.FreeRevivalDayTime != MathfVec.GetNativeDayTime()) {

                GameDataSave.FreeRevivalDayTime = MathfVec.GetNativeDayTime();
                GameDataSave.FreeRevivalTimesToday = 0;
                hasFree = true;

            } else if (GameDataSave.FreeRevivalTimesToday < FreeRevivalTimesPerDay) {

                hasFree = true;
            }
        }

        // 消耗
        if (hasFree) {

            LabelDescribe1.gameObject.SetActiveRecursively(true);
            LabelDescribe2.gameObject.SetActiveRecursively(true);

            objectFree.SetActiveRecursively(true);
            lFreeTime.text = "x"+ (FreeRevivalTimesPerDay - GameDataSave.FreeRevivalTimesToday);
            // A price of 0 makes the continue branch skip payment and count a free use.
            price = 0;

            // One random index picks from both description arrays, so the second array must be at
            // least as long as the first.
            int sayid = UnityEngine.Random.Range(0,MyString.PlayerDieDescribe1.Length);
            LabelDescribe1.text = MyString.PlayerDieDescribe1[sayid];
            LabelDescribe2.text = MyString.PlayerDieDescribe2[sayid];

        } else {

            LabelDescribe1.gameObject.SetActiveRecursively(true);
            LabelDescribe2.gameObject.SetActiveRecursively(true);

            objectMoneyCost.SetActiveRecursively(true);
        
            price = 5;

            int sayid = UnityEngine.Random.Range(0, MyString.PlayerDieDescribe1.Length);
            LabelDescribe1.text = MyString.PlayerDieDescribe1[sayid];
            LabelDescribe2.text = MyString.PlayerDieDescribe2[sayid];
        }
    }

    void UpdateUnityAdsButton()
    {
        // The sprite is updated only when the polled readiness differs from the cached flag.
        if (AndroidUnityInteract.IsUnityAdsReady()) {

            if (!isUnityAdsReady) {

                SetUnityAdsButtonState(true);
            }

        } else {

            if (isUnityAdsReady) {

                SetUnityAdsButtonState(false);
            }
        }
    }

    void SetUnityAdsButtonState(bool isReady)
    {
        isUnityAdsReady = isReady;

        if (isReady)
        {
            btUnityAds.normalSprite = "BT_shangDian";
            sUnityAds.spriteName = "BT_shangDian";

        }
        else
        {
            btUnityAds.normalSprite = "UI_FREE_greybackground";
            sUnityAds.spriteName = "UI_FREE_greybackground";
        }

    }

    public void UnityAdsPlayedSuccessed()
    {
        SetUnityAdsButtonState(false);

        // The ad callback can arrive after the dialog has closed, so the game continues only while
        // the dialog is active.
        if (gameObject.active)
        {
            ContinueGame();
        }
    }


    #endregion
}
